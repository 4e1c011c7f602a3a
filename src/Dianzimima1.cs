/*
 * Two-field code entry. state picks which field digit and delete buttons edit. "-" removes the
 * last character, "=" switches fields, "+" checks, and any other button appends its name. Enabling
 * the object clears both inputs and both texts but leaves state as it was. Check opens only when
 * both fields match their answers and the inherited GetCanOp also passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dianzimima1 : baseGuizi {

    public Transform[] buts;

    public Text t1;

    public Text t2;

    public string input1;

    public string ans1;

    public string input2;

    public string ans2;

    /// <summary>
    /// 1 means input1 and t1 are edited; any other value means input2 and t2.
    /// </summary>
    private int state = 1;

    /// <summary>
    /// Cursor mark appended to the displayed text of the field being typed into; StateUpdate strips
    /// it when focus moves away.
    /// </summary>
    private string flag = "_";

    private void OnEnable()
    {
        t1.text = null;
        t2.text = null;
        input1 = string.Empty;
        input2 = string.Empty;
    }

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
            if (state == 1)
            {
                if (input1.Length > 0)
                {
                    string a = string.Empty;
                    char[] ch = input1.ToCharArray();
                    // Copies every character but the last, so "123" becomes "12"; the text is then
                    // shown without the cursor mark.
                    for (int i = 0; i < ch.Length - 1; i++)
                    {
                        a += ch[i];
                    }
                    input1 = a;
                    t1.text = input1;
                }
            }
            else
            {
                if (input2.Length > 0)
                {
                    string a = string.Empty;
                    char[] ch = input2.ToCharArray();
                    for (int i = 0; i < ch.Length - 1; i++)
                    {
                        a += ch[i];
                    }
                    input2 = a;
                    t2.text = input2;
                }
            }
        }
        else if (tr.name == "=")
        {
            StateUpdate();
        }
        else if (tr.name == "+")
        {
            Check();
        }
        else
        {
            if (state == 1)
            {
                // Each field holds at most 9 characters, and further digit presses are ignored.
                if (input1.Length < 9)
                {
                    input1 = input1 + tr.name;
                    t1.text = input1 + flag;
                }
            }
            else
            {
                if (input2.Length < 9)
                {
                    input2 = input2 + tr.name;
                    t2.text = input2 + flag;
                }
            }
        }
    }

    private void StateUpdate()
    {
       
        if (state == 1)
        {
            state = 2;
            // Removes only one trailing mark, and only if the last edit to that field left it
            // there, as after a digit press and not after a delete.
            if (t1.text.EndsWith(flag))
            {
                t1.text = t1.text.Substring(0, t1.text.Length - 1);
            }
        }
        else
        {
            state = 1;
            if (t2.text.EndsWith(flag))
            {
                t2.text = t2.text.Substring(0, t2.text.Length - 1);
            }
        }
    }


    void Check()
    {
        if(input1 == ans1 && input2 == ans2 && GetCanOp())
        {
            onOpen();
            print("成功");
        }
    }
}
