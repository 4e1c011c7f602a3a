/*
 * Clicking this object re-arms both drop points by clearing isOver and showing each one's first
 * child. GetCon then reads which child of each closeRoot is active, builds a code from it and
 * hides all of them.
 */
using UnityEngine;

public class Hualun : baseGuizi {

    public Transform pos1;

    public Transform pos2;

    public Transform closeRoot1;

    public Transform closeRoot2;

    private string con1;

    private string con2;

    private string con3;
	// Use this for initialization
	void Start () {
        NewEventInterface.AddOnEvent(transform, ActivatePos);	
	}

    private void ActivatePos(Transform go)
    {
        ReActivate(pos1);
        ReActivate(pos2);
        GetCon();
    }

    // Update is called once per frame
    void Update () {
		
	}


    void ReActivate(Transform tr)
    {
        tr.GetComponent<putItem_op_oncePut>().isOver = false;
        tr.GetChild(0).gameObject.SetActive(true);
    }

    void GetCon()
    {
        for (int i = 0; i < closeRoot1.childCount; i++)
        {
            if (closeRoot1.GetChild(i).gameObject.activeSelf)
            {
                // int plus string concatenates, so an active child at index 2 gives "1" + "3" =
                // "13". When several are active the last wins, and when none is active con1 keeps
                // its old value.
                con1 = 1 + (i + 1).ToString();
                Debug.Log(con1);
            }
            // Every child is hidden after it is read, so the next click starts with all of them
            // closed.
            closeRoot1.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < closeRoot2.childCount; i++)
        {
            if (closeRoot2.GetChild(i).gameObject.activeSelf)
            {

                con2 = 2 + (i + 1).ToString();
                Debug.Log(con2);
            }
            closeRoot2.GetChild(i).gameObject.SetActive(false);

        }
        // For example, con1 "11" and con2 "23" give con3 "1123".
        con3 = con1 + con2;
        Debug.Log("con3: " + con3);
    }
}
