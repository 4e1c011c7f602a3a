/*
 * Implements a three-dial lock: buttons named b1, b2 and b3 each cycle a value through 0, 1 and 2
 * and show only the child at that index. After every click, Check compares the three values to
 * ans. On a full match it calls onOpen and sets the GoRotateAni speed on the first child of "qq"
 * to 12.
 */
using UnityEngine;

public class Dianyinqing : baseGuizi {
    public Transform[] buts;

    public int b1v;
    public int b2v;
    public int b3v;

    public int[] ans;

    // Use this for initialization
    void Start () {
        for (int i = 0; i < buts.Length; i++)
        {
            NewEventInterface.AddOnEvent(buts[i], ButClick); 
        }

    }

    void ButClick(Transform tr)
    {
        if (tr.name == "b1")
        {
            // Wraps after 2, so a dial at 2 goes to 0 and a dial at 0 goes to 1.
            if (b1v < 2)
            {
                b1v += 1;
            }
            else {
                b1v = 0;
            }
            // All three children are hidden before the selected one is shown, so each button needs
            // at least three children.
            tr.GetChild(0).gameObject.SetActive(false);
            tr.GetChild(1).gameObject.SetActive(false);
            tr.GetChild(2).gameObject.SetActive(false);
            tr.GetChild(b1v).gameObject.SetActive(true);
        }
        else if (tr.name == "b2")
        {
            if (b2v < 2)
            {
                b2v += 1;
            }
            else
            {
                b2v = 0;
            }
            tr.GetChild(0).gameObject.SetActive(false);
            tr.GetChild(1).gameObject.SetActive(false);
            tr.GetChild(2).gameObject.SetActive(false);
            tr.GetChild(b2v).gameObject.SetActive(true);
        }
        else if (tr.name == "b3")
        {
            if (b3v < 2)
            {
                b3v += 1;
            }
            else
            {
                b3v = 0;
            }
            tr.GetChild(0).gameObject.SetActive(false);
            tr.GetChild(1).gameObject.SetActive(false);
            tr.GetChild(2).gameObject.SetActive(false);
            tr.GetChild(b3v).gameObject.SetActive(true);
        }
        Check();
    }

    void Check()
    {
        // Check runs on every click, so after a solve the dials can be cycled back to the answer
        // and onOpen is called again.
        if (b1v!=ans[0])
        {
            return;
        }
        if (b2v != ans[1])
        {
            return;
        }
        if (b3v != ans[2])
        {
            return;
        }
        onOpen();
        transform.Find("qq").GetChild(0).GetComponent<GoRotateAni>().speed = 12f;
        print("成功");
    }
}
