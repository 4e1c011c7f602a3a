/*
 * Manages up to five slots that each hold one item, saving their contents and opening once the
 * layout matches the answer. Start reads the saved state for this level and scene as a comma list,
 * with null for an empty slot, and restores it. It then wires one button per name in useItems. A
 * click on a filled slot gives its item back to the player; a click on an empty slot places the
 * selected item if its name occurs in useItems. checkIsOk saves each change and compares the
 * layout with useItems.
 */
using DG.Tweening;
using System.Security.Cryptography;
using System;
using UnityEngine;
using UnityEngine.UI;


public class putItem_op_canGet_hualun : baseGuizi {
    Transform click_btn1;
    Transform click_btn2;
    Transform click_btn3;
    Transform click_btn4;
    Transform click_btn5;

    Transform itemRoot;

    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver;
    public bool animPut;
    public String saveCanGetPutOpIndex;
    int itemCount;


    public event EventHandler cantOPEvent;

    // Use this for initialization
	void Start () {
        GetOBJ();
        setLevelInGame();
        itemRoot = this.transform.Find("itemRoot");
        // The saved string holds one entry per itemRoot child, such as "a,null,b"; a list of any
        // other length is ignored and every slot stays as set in the scene.
        string a = SQLManager.GetInstance().GetPutItemState_canGet(saveCanGetPutOpIndex, LevelInGame, sceneInGame);
        string[] savedItems = a.Split(',');
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            // With "a,null" and two slots, slot 0 is shown with its child named a, and slot 1 is
            // left as it is.
            if (savedItems.Length == itemRoot.childCount && savedItems[i] != "null")
            {
                itemRoot.GetChild(i).gameObject.SetActive(true);
                itemRoot.GetChild(i).Find(savedItems[i]).gameObject.SetActive(true);
            }
        }
        string[] strs = useItems.Split(',');
        // The count of comma-separated names picks how many buttons, btn/1 up to btn/n, are wired;
        // a count above five matches no case and wires none.
        itemCount = strs.Length;
        switch (itemCount)
        {
            case 1:
                click_btn1 = this.transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click, "onClick");
                break;
            case 2:
                click_btn1 = this.transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click, "onClick");
                click_btn2 = this.transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click, "onClick");
                break;
            case 3:
                click_btn1 = this.transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click, "onClick");
                click_btn2 = this.transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click, "onClick");
                click_btn3 = this.transform.Find("btn/3");
                NewEventInterface.AddOnEvent(click_btn3, Click, "onClick");
                break;
            case 4:
                click_btn1 = this.transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click, "onClick");
                click_btn2 = this.transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click, "onClick");
                click_btn3 = this.transform.Find("btn/3");
                NewEventInterface.AddOnEvent(click_btn3, Click, "onClick");
                click_btn4 = this.transform.Find("btn/4");
                NewEventInterface.AddOnEvent(click_btn4, Click, "onClick");
                break;
            case 5:
                click_btn1 = this.transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click, "onClick");
                click_btn2 = this.transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click, "onClick");
                click_btn3 = this.transform.Find("btn/3");
                NewEventInterface.AddOnEvent(click_btn3, Click, "onClick");
                click_btn4 = this.transform.Find("btn/4");
                NewEventInterface.AddOnEvent(click_btn4, Click, "onClick");
                click_btn5 = this.transform.Find("btn/5");
                NewEventInterface.AddOnEvent(click_btn5, Click, "onClick");
                break;
        }
    }
    void Click(Transform tr)
    {
        if (isOver) return;
        int n = 0;
        // Buttons map to slot numbers 1 to 5 by identity; a transform matching none gives 0 and is
        // ignored.
        if(tr == click_btn1)
        {
            n = 1;
        }
        else if (tr == click_btn2)
        {
            n = 2;
        }
        else if (tr == click_btn3)
        {
            n = 3;
        }
        else if (tr == click_btn4)
        {
            n = 4;
        }
        else if (tr == click_btn5)
        {
            n = 5;
        }
        if (n != 0)
        {
            useItem(n);
        }
    }


    Transform GetItemName(Transform tr)
    {
        for (int i = 0; i < tr.childCount; i++)
        {
            if (tr.GetChild(i).gameObject.activeSelf)
            {
                return tr.GetChild(i);
            }
        }
        return null;
    }
    void useItem(int itemRootIndex)
    {
        // Slots are looked up by child name here but restored by child order in Start, so the
        // child named 1 must come first, 2 second, and so on.
        Transform tr = itemRoot.Find(itemRootIndex + string.Empty);
        // An active slot holds an item: clicking it takes the item back and saves the emptied
        // layout, which cannot match the answer.
        if (tr.gameObject.activeSelf)
        {
            Transform go = GetItemName(tr);
            if (go == null)
            {
                print("拾取道具为空！！！");
                return;
            }
            gameSceneManager.instance.getItem(go, go.name, true, 1);
            go.gameObject.SetActive(false);
            tr.gameObject.SetActive(false);
            checkIsOk();
        }
        else
        {
            var obj = gameSceneManager.instance.GetSelectOBJ();
            // Contains tests substrings of the whole useItems string, so an item whose name is
            // part of a listed name also passes.
            if (obj != null && useItems.Contains(obj.name))
            {
                // When GetCanOp refuses, cantOPEvent is raised and nothing is placed.
                if (!GetCanOp())
                {
                    if (cantOPEvent!=null)
                    {
                        cantOPEvent();
                    }
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                // Each slot needs a child named after every item it can take; that child is the
                // one shown.
                Transform putItemPoint = itemRoot.Find(itemRootIndex + "/" + obj.name);
                tr.gameObject.SetActive(true);
                putItemPoint.gameObject.SetActive(true);
                if (animPut&& putItemPoint.GetComponent<Image>()!=null)
                {
                    // Fade and scale are first set to 0 at once, then both tween back to 1 over
                    // 0.3 seconds, the scale with an overshoot.
                    putItemPoint.GetComponent<Image>().DOFade(0, 0);
                    putItemPoint.DOScale(0, 0);
                    putItemPoint.DOScale(1, 0.3f).SetEase(Ease.OutBack);
                    putItemPoint.GetComponent<Image>().DOFade(1, 0.3f);
                }
                if (callUseItemMethod != string.Empty)
                {
                    CallObj.gameObject.SendMessage(callUseItemMethod, obj.name);
                }
                // With animPut the open waits 0.5 seconds for the tween, through over; otherwise
                // it opens at once. isOver then blocks all further clicks.
                if (checkIsOk())
                {
                    if (animPut)
                    { timerManager.GetInstance().addTimer(0.5f, over); }
                    else
                    {
                        onOpen();
                        isOver = true;
                    }
                }
                // Unless 不销毁道具 is set, the placed item is used up from the inventory.
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(obj.name, true);
                }
            }
            else
            {
                // With no selected item, or one not accepted here, clickEvent is raised for other
                // code to respond.
                if (clickEvent != null)
                {
                    clickEvent();
                }
            }
        }
    }
    void over(int ID, object obj)
    {
        onOpen();
        isOver = true;
    }

    /// <summary>
    /// Builds the layout slot by slot in child order, writing the name of each active slot's first
    /// active child or null for an inactive slot, so two slots with the second empty give "a,null".
    /// The string is saved on every call, and success needs an exact match with useItems, so its
    /// names and order must follow the slots.
    /// </summary>
    bool checkIsOk()
    {
        string str = string.Empty;
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (!itemRoot.GetChild(i).gameObject.activeSelf)
            {
                if (str == string.Empty)
                {
                    str = "null";
                }
                else
                {
                    str += ",null";
                }
            }
            else if (str == string.Empty)
            {
                str = GetItemName(itemRoot.GetChild(i)).name;
            }
            else
            {
                str = str + "," + GetItemName(itemRoot.GetChild(i)).name;
            }
        }

        print(str + "------");
        setLevelInGame();
        SQLManager.GetInstance().ChangePutItemState_canGet( saveCanGetPutOpIndex, LevelInGame, sceneInGame, str);
        if (str != useItems)
        {
            return false;
        }
        return true;
    }
    public event EventHandler clickEvent;
    public delegate void EventHandler();
    
}
