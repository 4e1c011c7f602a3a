/*
 * Moves a marker, fd, between the points in ljds and keeps a stack of ids in needids that decides
 * which children under lz and ts are shown. Awake copies the inspector list into needidsp, and
 * each enable restores needids from that copy, so the stack starts over. ljdClick accepts only a
 * move to a neighbouring point; NeedCheck then pops the top id when it matches, or pushes it. Id 0
 * changes nothing, and id 9 uses the shuji item and opens.
 */
using System.Security.Cryptography;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class ShaPan : baseGuizi {
    public Vector2[] ljds;
    int index;
    Transform fd;
    Transform ljdtra;
    Transform tstra;
    Transform lztra;
    public List<int> needids = new List<int>();
    List<int> needidsp = new List<int>();
    private void Awake()
    {
        // Found here, before the first OnEnable uses them.
        fd = this.transform.Find("fd");
        ljdtra = this.transform.Find("ljd");
        tstra = this.transform.Find("ts");
        lztra = this.transform.Find("lz");
        for (int i = 0; i < needids.Count; i++)
        {
            needidsp.Add(needids[i]);
        }
        Debug.Log(needidsp.Count);
    }
    void OnEnable()
    {
        needids.Clear();
        for (int i = 0; i < needidsp.Count; i++)
        {
            needids.Add(needidsp[i]);
        }
        fd.localPosition = ljds[0];
        index = 0;
        UpdateLZ();
    }
    void Start()
    {
        // Refreshes once now and again 0.1 seconds later through Invoke by method name.
        UpdateLZ();
        Invoke("UpdateLZ", 0.1f);
    }

    void UpdateLZ()
    {
        for (int i = 0; i < lztra.childCount; i++)
        {
            lztra.GetChild(i).gameObject.SetActive(false);
        }
        // One lz child is shown per stacked id, so lz needs at least as many children as the stack
        // can reach.
        for (int i = 0; i < needids.Count; i++)
        {
            print(needids.Count);
            lztra.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = 0; i < tstra.childCount; i++)
        {
            tstra.GetChild(i).gameObject.SetActive(false);
        }
        try
        {
            // Shows the hint for the top id, with 1-based ids mapped to child index id - 1; an
            // empty stack throws, and the catch leaves every hint hidden.
            tstra.GetChild(needids[needids.Count - 1] - 1).gameObject.SetActive(true);
        }
        catch (Exception)
        {
        }

    }
    public void ljdClick(string info)
    {
        // info is read as two digit characters, the first giving the target point and the second
        // the id: "31" moves to point 3 with id 1. A non-digit makes int.Parse throw.
        int i = int.Parse(info[0].ToString());
        int i1 = int.Parse(info[1].ToString());
        // A move is taken only when the target is exactly one index away, so from 2 only 1 or 3
        // are reachable.
        if (Mathf.Abs(i-index)==1)
        {
            // Before leaving, the current point's child 0 is shown again and child 1 hidden,
            // undoing what NeedCheck set on arrival.
            if (ljdtra.GetChild(index).childCount != 0)
            {
                ljdtra.GetChild(index).GetChild(0).gameObject.SetActive(true);
                ljdtra.GetChild(index).GetChild(1).gameObject.SetActive(false);
            }
            index = i;
            fd.DOLocalMove(ljds[index], 0.5f);
            NeedCheck(i1, i);
        }
    }
    void NeedCheck(int id, int xh)
    {
        if(id==0)
        {
            return;
        }
        if(id==9)
        {
            string[] remove = new string[1] { "shuji" };
            for (int i = 0; i < remove.Length; i++)
            {
                gameSceneManager.instance.useItem(remove[i], true);
            }
            onOpen();
            print("成功");
            return;
        }
        // index already holds the new point here, so hiding child 0 and showing child 1 marks the
        // point just reached.
        ljdtra.GetChild(index).GetChild(0).gameObject.SetActive(false);
        ljdtra.GetChild(index).GetChild(1).gameObject.SetActive(true);
        if (needids.Count>0)
        {
            if(id==needids[needids.Count-1])
            {
                needids.RemoveAt(needids.Count-1);
                UpdateLZ();
            }
            else
            {
                needids.Add(id);
                // Past 33 entries the id is still pushed, but the display is not refreshed.
                if (needids.Count <= 33)
                {
                    UpdateLZ();
                }
            }

        }
        else
        {
            needids.Add(id);
            if (needids.Count <= 33)
            {
                UpdateLZ();
            }
        }
    }
}
