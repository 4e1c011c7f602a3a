/*
 * Sliding puzzle with ring slots and a centre. Start records each Root child's starting position
 * as the slots in itemPos and then places the items in reverse order. Each item's MyId.thisid
 * holds the slot it occupies, and idleIndex holds the empty slot. Click(i) moves item i into the
 * empty slot if it lies within 4.5 units, then swaps the two numbers. LB markers light for items
 * sitting in their own slot. Check calls onOpen once every item is home.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GuangMingShuiJinFengYinZhen : baseGuizi
{
    public Transform[] p;

    /// <summary>
    /// InitLunPan overwrites this with m's world position, so any inspector value is discarded.
    /// </summary>
    public Vector3 midPos;  //空闲位置

    private Transform rootTra;
    private Transform lbTra;

    public Transform m;
    private int bi;

    private List<Vector3> itemPos = new List<Vector3>();
    private List<Vector3> ansPos = new List<Vector3>();
    private List<GameObject> itemGo = new List<GameObject>();

    /// <summary>
    /// Empty slot: values 0–4 index itemPos, and 5 means the centre at midPos.
    /// </summary>
    private int idleIndex = 5;

    private void Start()
    {
        InitLunPan();
    }

    private void Update()
    {
        
    }

    private void InitLunPan()
    {
        rootTra = transform.Find("Root");
        lbTra = transform.Find("LB");
        midPos = m.position;
        for (int i = 0; i < rootTra.childCount; i++)
        {
            itemGo.Add(rootTra.GetChild(i).gameObject);
            itemPos.Add(rootTra.GetChild(i).position);
        }
        ansPos = itemPos;

        // Items start reversed: item i sits at itemPos[count-1-i], so with five children item 0
        // starts where item 4 was.
        for (int i = 0; i < rootTra.childCount; i++)
        {
            itemGo[i].transform.position = itemPos[rootTra.childCount - 1 - i];
        }
    }

    public void Click(int i)
    {
        // Two cases. An empty ring slot pulls in an item within 4.5 units of it, and an empty
        // centre pulls in an item within 4.5 units of midPos. Farther items do not move.
        if (idleIndex != 5)
        {
            if (Vector2.Distance(itemGo[i].transform.position, itemPos[idleIndex]) < 4.5f)
            {
                if (itemGo[i].GetComponent<MyId>().thisid == 5)  //中心点
                {
                    // An item leaving the centre moves straight to the empty ring slot, with no
                    // waypoint.
                    itemGo[i].transform.DOMove(itemPos[idleIndex], 0.5f);
                    // Every move swaps thisid and idleIndex, so thisid keeps naming the slot the
                    // item now fills and idleIndex the slot it left.
                    int t = this.idleIndex;
                    this.idleIndex = itemGo[i].GetComponent<MyId>().thisid;
                    itemGo[i].GetComponent<MyId>().thisid = t;
                }
                else if (itemGo[i].GetComponent<MyId>().thisid > idleIndex)
                {
                    // A higher-numbered item moving down curves through p[idleIndex]; for example,
                    // idle 2 with the item in slot 3 bends through p[2]. The 4-to-0 wrap uses p[4]
                    // instead.
                    if (itemGo[i].GetComponent<MyId>().thisid == 4 && idleIndex == 0)
                    {
                        Vector3[] v = new Vector3[3];
                        v[0] = itemGo[i].transform.position;
                        v[1] = p[4].position;
                        v[2] = itemPos[idleIndex];
                        itemGo[i].transform.DOPath(v, 0.5f, PathType.CatmullRom);
                        int t = this.idleIndex;
                        this.idleIndex = itemGo[i].GetComponent<MyId>().thisid;
                        itemGo[i].GetComponent<MyId>().thisid = t;
                    }
                    else
                    {
                        Vector3[] v = new Vector3[3];
                        v[0] = itemGo[i].transform.position;
                        v[1] = p[idleIndex].position;
                        v[2] = itemPos[idleIndex];
                        itemGo[i].transform.DOPath(v, 0.5f, PathType.CatmullRom);
                        int t = this.idleIndex;
                        this.idleIndex = itemGo[i].GetComponent<MyId>().thisid;
                        itemGo[i].GetComponent<MyId>().thisid = t;

                    }
                }
                else
                {
                    // A lower-numbered item moving up curves through p[idleIndex-1]; for example,
                    // idle 3 with the item in slot 2 bends through p[2]. The 0-to-4 wrap uses
                    // p[4].
                    if (itemGo[i].GetComponent<MyId>().thisid == 0 && idleIndex == 4)
                    {
                        Vector3[] v = new Vector3[3];
                        v[0] = itemGo[i].transform.position;
                        v[1] = p[4].position;
                        v[2] = itemPos[idleIndex];
                        itemGo[i].transform.DOPath(v, 0.5f, PathType.CatmullRom);
                        int t = this.idleIndex;
                        this.idleIndex = itemGo[i].GetComponent<MyId>().thisid;
                        itemGo[i].GetComponent<MyId>().thisid = t;
                    }
                    else
                    {
                        Vector3[] v = new Vector3[3];
                        v[0] = itemGo[i].transform.position;
                        v[1] = p[idleIndex - 1].position;
                        v[2] = itemPos[idleIndex];
                        itemGo[i].transform.DOPath(v, 0.5f, PathType.CatmullRom);
                        int t = this.idleIndex;
                        this.idleIndex = itemGo[i].GetComponent<MyId>().thisid;
                        itemGo[i].GetComponent<MyId>().thisid = t;

                    }

                }

            }
        }
        else
        {
            if (Vector2.Distance(itemGo[i].transform.position, midPos) < 4.5f)   //空闲位置
            {
                itemGo[i].transform.DOMove(midPos, 0.5f);
                int t = this.idleIndex;
                this.idleIndex = itemGo[i].GetComponent<MyId>().thisid;
                itemGo[i].GetComponent<MyId>().thisid = t;
            }
        }
        // Liang reads bi only when the delayed call fires, so it lights the marker of the most
        // recent click.
        bi = i;
        // An item is home when its slot number equals its child index. Its marker lights after 0.4
        // s, close to the end of the 0.5 s move; otherwise it is hidden at once. This also runs
        // when nothing moved.
        if(itemGo[i].GetComponent<MyId>().thisid == i)
        {
            Invoke("Liang", 0.4f);
        }
        else
        {
            lbTra.GetChild(i).gameObject.SetActive(false);
        }
        Check();
    }

    void Check()
    {
        // Any item away from its own slot returns early.
        for (int i = 0; i < rootTra.childCount; i++)
        {
            if(itemGo[i].GetComponent<MyId>().thisid != i)
            {
                return;
            }
        }
        print("over");
        onOpen();
    }


    void Liang()
    {
        lbTra.GetChild(bi).gameObject.SetActive(true);
    }
}
