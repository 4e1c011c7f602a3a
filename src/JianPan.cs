/*
 * Keypad entry shown in t. "-" deletes the last character, "+" compares input with ans and calls
 * onOpen on an exact match, and any other button appends its own name.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 键盘
/// </summary>
public class JianPan : baseGuizi {

    public Transform[] buts;

    public Text t;

    public string input;

    public string ans;

    private void Start()
    {
        for (int i = 0; i < buts.Length; i++)
        {
            NewEventInterface.AddOnEvent(buts[i], ButClick);
        }
    }

    private void ButClick(Transform tr)
    {
        if (tr.name == "-")
        {
            if (input.Length > 0)
            {

                string a = string.Empty;
                char[] ch = input.ToCharArray();
                // Copies every character but the last, so "1234" becomes "123".
                for (int i = 0; i < ch.Length - 1; i++)
                {
                    a += ch[i];
                }
                input = a;
                t.text = input;
            }
        }
        else if (tr.name == "+")
        {
            Check();
        }
        else
        {
            // Input is capped at 11 characters, and nothing in this class clears it except
            // repeated deletes.
            if (input.Length < 11)
            {
                input = input + tr.name;
                t.text = input;
            }
        }
    }

    void Check()
    {
        if(input == ans)
        {
            onOpen();
            print("成功");
        }
    }
}
