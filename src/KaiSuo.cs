/*
 * Pin lock. A key moves along x between positions indexed by ysindex. Pressing up raises the pin
 * above the key and records its index in now. When the poke tween ends, Check compares now with
 * ans: any wrong entry lowers every pin and clears the record, and six correct entries call
 * onOpen.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 开锁
/// </summary>
public class KaiSuo : baseGuizi {

    Transform roottra;
    Transform ys;

    public int[] ans;

    /// <summary>
    /// Raised state of each pin; a reset replaces it with a six-element array of false.
    /// </summary>
    public bool[] items;

    private List<int> now = new List<int>();

    /// <summary>
    /// Buttons 2 and 3 keep it between 0 and 5; it indexes items, roottra children and ysPos, so
    /// each needs at least six entries.
    /// </summary>
    private int ysindex;   // roottra子节点上

    public float[] ysPos;


    void Start () {
        roottra = transform.Find("root");
        ys = transform.Find("yaoshi");
        InitSX();
    }

    void InitSX()
    {
        for (int i = 0; i < items.Length; i++)
        {
            SX(i, items[i]);
        }
    }
    void SX(int id,bool b)
    {
        if (b)
        {
            roottra.GetChild(id).DOLocalMoveY(30, 0.4f);
        }
        else
        {
            roottra.GetChild(id).DOLocalMoveY(5, 0.4f);
        }
    }

    public void But(int i)
    {
        switch (i)
        {
            case 1:
                // The key pokes to -90 and back to -110 and only then runs Check, while the pin is
                // raised and recorded at once, so Check sees this press.
                ys.DOLocalMoveY(-90, 0.4f).OnComplete(() =>
                 {
                     ys.DOLocalMoveY(-110, 0.4f).OnComplete(Check);
                 });
                // Poking an already raised pin animates the key but records nothing.
                if (!items[ysindex])
                {
                    items[ysindex] = true;
                    SX(ysindex, true);
                    now.Add(ysindex);
                }


                break;
            case 2:
                if (ysindex > 0)
                {
                    ysindex -= 1;
                    ys.DOLocalMoveX(ysPos[ysindex], 0.4f);
                }
                break;
            case 3:
                if (ysindex < 5)
                {
                    ysindex += 1;
                    ys.DOLocalMoveX(ysPos[ysindex], 0.4f);
                }
                break;
            default:
                break;
        }
        print(ysindex);
        print(ysPos[ysindex]);
    }

    void Check()
    {

        // Only the recorded prefix is compared: with ans {2,0,…}, pin 2 then pin 0 passes, while
        // pin 1 second resets all pins down.
        for (int i = 0; i < now.Count; i++)
        {
            if (now[i] != ans[i])
            {
                now = new List<int>();
                items = new bool[6];
                InitSX();
                return;
            }

        }
        if (now.Count == 6)
        {
            onOpen();
            print("成功");
        }

    }

}
