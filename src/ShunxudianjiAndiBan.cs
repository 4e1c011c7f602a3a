/*
 * Checks a click sequence: each click appends the button's name to now and shows the button's
 * first child as a mark. A wrong prefix clears the marks and the sequence, and matching the whole
 * answer string calls onOpen.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShunxudianjiAndiBan : baseGuizi {
    [Header("点击的Tra")]
    public Transform[] btns;
    [Header("答案")]
    public string ans;
    public string now = string.Empty;
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], Click1, "onClick");
        }
    }
    void OnEnable()
    {
        Init();
    }
    void Init()
    {
        now = string.Empty;
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].GetChild(0).gameObject.SetActive(false);
        }
    }
    void Click1(Transform tr)
    {

        // Names are joined with no separator, so ans must be written as the clicked names run
        // together.
        now += tr.name;
        tr.GetChild(0).gameObject.SetActive(true);
        Check();
    }
    void Check()
    {
        // Only a prefix is checked, so a correct partial sequence keeps going; input longer than
        // the answer is wrong too.
        for (int i = 0; i < now.Length; i++)
        {
            if (i >= ans.Length || now[i] != ans[i])
            {
                Init();
                return;
            }
        }
        if (now.Length == ans.Length)
        {
            onOpen();
            print("成功");
        }
    }
}
