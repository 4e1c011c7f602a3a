/*
 * Toggle grid: each button flips the visibility of its second child and records the result in
 * curArray, using 1 for hidden and 2 for shown. onOpen runs whenever the whole array equals
 * answer.
 */
using UnityEngine;

public class ImageCombine : baseGuizi {
    public Transform[] btns;

    public int[] curArray = new int[25];

    public int[] answer = new int[25];

    private void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], Click);
        }
        for (int i = 0; i < curArray.Length; i++)
        {
            curArray[i] = 1;
        }
    }

    private void Click(Transform go)
    {
        print("go.name:" + go.name);
        if (go.GetChild(1).gameObject.activeSelf)
        {
            go.GetChild(1).gameObject.SetActive(false);
            // Button names are 1-based, so button "1" writes curArray[0].
            curArray[int.Parse(go.name)-1] = 1;
        }
        else
        {
            go.GetChild(1).gameObject.SetActive(true);
            curArray[int.Parse(go.name) - 1] = 2;
        }
        print(Check());
        if (Check())
        {
            onOpen();
        }
    }
    /// <summary>
    /// answer must hold 1 or 2 at every index; any other value can never match.
    /// </summary>
    private bool Check()
    {
        for (int i = 0; i < curArray.Length; i++)
        {
            if (curArray[i] != answer[i])
            {
                return false;
            }
        }
        return true;
    }
}
