/*
 * Checks button presses against the expected sequence in ans and shows each pressed button and its
 * matching ds entry in the on state. Each click appends the button's name to nows, then Check
 * compares what has been entered so far. A wrong character calls Init, which turns every button
 * and indicator off and clears nows. A full match calls onOpen. Enabling the object also calls
 * Init.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 电闸
/// </summary>
public class DianZha : baseGuizi {

    public Transform[] buts;

    public Transform[] ds;

    public string ans;

    public string nows;

    private void Start () {
		for (int i = 0; i < buts.Length; i++)
        {
            NewEventInterface.AddOnEvent(buts[i],ButClick);
        }
	}
	

    private void OnEnable()
    {
        Init();
    }

    private void ButClick(Transform tr)
    {
        if (nows.Length < ans.Length)
        {
            // Button names serve both as characters of the sequence and as indices into buts and
            // ds, so each name must parse as an integer below both lengths; a two-digit name would
            // append two characters.
            nows += tr.name;
            int a = int.Parse(tr.name);
            buts[a].GetChild(0).gameObject.SetActive(false);
            buts[a].GetChild(1).gameObject.SetActive(true);
            ds[a].GetChild(0).gameObject.SetActive(false);
            ds[a].GetChild(1).gameObject.SetActive(true);
            Check();
        }
    }


    void Check()
    {
        // Only the prefix entered so far is compared: with ans "312", the input "31" passes and
        // waits, while "30" fails at index 1 and resets everything.
        for (int i = 0; i < nows.Length; i++)
        {
            if (nows[i] != ans[i])
            {
                Init();
                return;
            }
        }
        if (nows.Length == ans.Length)
        {
            onOpen();
            print("成功");
        }
    }

    void Init()
    {
        for (int i = 0; i < buts.Length; i++)
        {
            buts[i].GetChild(0).gameObject.SetActive(true);
            buts[i].GetChild(1).gameObject.SetActive(false);
            ds[i].GetChild(0).gameObject.SetActive(true);
            ds[i].GetChild(1).gameObject.SetActive(false);
        }
        nows = string.Empty;
    }
}
