/*
 * Runs the in-level HUD: Awake finds the buttons by child path, sends all their clicks to the
 * single Click handler, and hides most of the HUD on level 0. It also keeps an inventory strip of
 * slots under itemRoot. itemCount and itemListName track the held items in order, the first six
 * slots are fixed, later ones are cloned from itemClone, and the content height is 94 per slot
 * plus 10, with six slots as the minimum. Selecting a slot highlights it, reports it to
 * gameSceneManager, and opens an event panel chosen from the item's name. Picking up an item
 * records it in SQLManager, then tweens a copy into the inventory button before
 * gameSceneManager.getItem registers it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class uiManager : MonoBehaviour
{
    private Transform btn_help;
    private Transform btn_home;
    private Transform btn_dianzan;
    private Transform btn_moreGame;
    private Transform Gold;

    private Transform itemRoot;//背包的root物体
    private Transform itemRootShow;
    private Transform Magnifier;//放大镜
    private Transform itemClone;//背包格子的原始物体

    /// <summary>
    /// Looked up with the same path as Gold, so both fields hold the same Button_Gold child; Click
    /// compares against this one.
    /// </summary>
    private Transform addGoldRoot;

    private Transform setting_btn;
    private Transform root;//父物体
    private Transform vedio_btn;
    private Transform removeAD_btn;

    private Transform root2;
    private Transform voice_btn;

    private Transform shouHui_btn;//背包收起

    private Transform huiquBtn;//背包弹出的展示按钮
    private Transform chenjiu_btn; //成就
    /// <summary>
    /// Assigned in every Awake with no check, so if two uiManager objects exist, the one that woke
    /// last is what other scripts reach.
    /// </summary>
    public static uiManager instance;

    /// <summary>
    /// The number of items currently held. initAddItem and deleItem change it in step with
    /// itemListName, and it decides both the slot index for a new item and the content height once
    /// there are more than six slots.
    /// </summary>
    public int itemCount;
    private bool isShowSetting;
    private float showTime;

    //有事件的物体
    //第一场景
    public GameObject showOBJ1;
    public GameObject showOBJ2;
    public GameObject showOBJ3;
    public GameObject showOBJ4;
    public GameObject showOBJ5;
    public GameObject showOBJ6;
    public GameObject showOBJ7;
    public GameObject showOBJ11;
    public GameObject showOBJ12;
    public GameObject showOBJ13;
    public GameObject showOBJ14;
    public GameObject showOBJ15;
    public GameObject showOBJ16;

    public GameObject showOBJ8;
    public GameObject showOBJ9;
    public GameObject showOBJ10;
    /// <summary>
    /// Panel opened for item names containing "_zhi". hasEvent reuses it while it is still active
    /// and loads a new one when it is null or hidden.
    /// </summary>
    public GameObject zhiOBJ;
    public GameObject zhi1OBJ;
    /// <summary>
    /// commonOBJ1 to commonOBJ4 are only read in closePanel here. As public fields they are set
    /// from outside, and any of them that is active counts as an open panel to step back from.
    /// </summary>
    public GameObject commonOBJ1;
    public GameObject commonOBJ2;
    public GameObject commonOBJ3;
    public GameObject commonOBJ4;

    //背包
    public Transform beibao;
    /// <summary>
    /// Awake does not look up beibao, openBeibao, beibao2, achievementBtn or lookBtn's siblings
    /// here, so these public references must already be assigned when Awake registers their clicks.
    /// </summary>
    public Transform openBeibao;
    public Transform lookBtn;//看道具的按钮
    /// <summary>
    /// Whatever was assigned in the inspector is replaced in Awake by the child named adBG.
    /// </summary>
    public Transform adBG;
    public Transform removeAD_btn2;

    //LEVEL2背包
    public Transform beibao2;

    //LEVEL3成就
    public Transform achievementBtn;

    //商店
    public Transform storeBtn;
    private ArrayList DontDestoryInventoryItems = new ArrayList();//存放持久化的背包物体
    /// <summary>
    /// Holds the held item names in the order they were added. deleItem redraws the six fixed slots
    /// from this list, so its order is the slot order.
    /// </summary>
    public ArrayList itemListName = new ArrayList();//存放道具名称的集合
    /// <summary>
    /// Every lookup below goes by hierarchy path. If a child is renamed or moved, Find returns
    /// null, and that null is then passed on to AddOnEvent or SetActive.
    /// </summary>
    void Awake()
    {
        instance = this;
        isShowSetting = true;
        itemCount = 0;
        showTime = 8.5f;

        // root holds the gold and rate buttons, and root2 holds home, more-game, voice, remove-ad
        // and chenjiu. Level 0 hides both.
        root = transform.Find("mask/root");
        root2 = transform.Find("mask/root2");

        setting_btn = transform.Find("Button_setting");
        btn_help = transform.Find("Button_help");
        adBG = transform.Find("adBG");

        btn_home = transform.Find("mask/root2/Button_home");
        btn_dianzan = transform.Find("mask/root/Button_dianzan");
        btn_moreGame = transform.Find("mask/root2/more_game");
        Gold = transform.Find("mask/root/Button_Gold");

        itemRoot = transform.Find("mask/itemRoot/root/Viewport/root");
        itemRootShow = transform.Find("mask/itemRoot");
        // Searched under itemRootShow rather than transform, so the mask/itemRoot child must exist
        // before this line runs.
        huiquBtn = itemRootShow.Find("huiqu");
        chenjiu_btn = transform.Find("mask/root2/chenjiu");

        itemClone = transform.Find("item");
        lookBtn = transform.Find("look");

        addGoldRoot = transform.Find("mask/root/Button_Gold");
        // This is the Button child of Button_vedio. On level 0 the whole Button_vedio parent is
        // hidden instead.
        vedio_btn = transform.Find("Button_vedio/Button");
        removeAD_btn = transform.Find("mask/root2/Button_removeAD");
        removeAD_btn2 = transform.Find("Button_removeAD");
        voice_btn = transform.Find("mask/root2/Button_voice");

        shouHui_btn = transform.Find("mask/root/shouqi");
        storeBtn = transform.Find("storeBtn");

        //初始化按钮点击事件
        NewEventInterface.AddOnEvent(lookBtn, Click, "onClick");
        // All the buttons registered here share Click, which tells them apart by reference. A
        // button added to this list also needs a branch in Click, or a press only plays the click
        // sound.
        NewEventInterface.AddOnEvent(chenjiu_btn, Click, "onClick");

        NewEventInterface.AddOnEvent(shouHui_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_help, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_home, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_dianzan, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_moreGame, Click, "onClick");
        NewEventInterface.AddOnEvent(addGoldRoot, Click, "onClick");
        NewEventInterface.AddOnEvent(setting_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(vedio_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(removeAD_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(removeAD_btn2, Click, "onClick");

        NewEventInterface.AddOnEvent(voice_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(beibao, Click, "onClick");
        NewEventInterface.AddOnEvent(openBeibao, Click, "onClick");
        NewEventInterface.AddOnEvent(huiquBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(beibao2, Click, "onClick");
        NewEventInterface.AddOnEvent(achievementBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(storeBtn, Click, "onClick");


        // When the player already has no ads, the top-level remove-ad button is hidden from the
        // start. The one inside root2 stays.
        if (ad_script.GetInstance().noAds())
        {
            removeAD_btn2.gameObject.SetActive(false);
        }
        //初始化金币
        transform.Find("mask/root/Button_Gold/Text").GetComponent<Text>().text = "X" + GameManager.GetInstance().getGoldCount();

        // Level 0 hides the settings, help, video and both button groups, then returns, so the
        // level-1 timer check below never runs there.
        if (GameManager.cur_level == 0)
        {
            setting_btn.gameObject.SetActive(false);
            root.gameObject.SetActive(false);
            root2.gameObject.SetActive(false);
            btn_help.gameObject.SetActive(false);
            transform.Find("Button_vedio").gameObject.SetActive(false);
            return;
        }
        // GetInt returns 300 for a missing key as well as a stored 300. The time child therefore
        // appears on level 1 only after g1_showDJS has been saved with some other value.
        if (GameManager.cur_level == 1 && PlayerPrefs.GetInt("g1_showDJS", 300) != 300)
        {
            transform.Find("time").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 隐藏去广告按钮
    /// </summary>
    public void HeidADBG()
    {
        // Hides removeAD_btn2 only; adBG keeps its current state.
        removeAD_btn2.gameObject.SetActive(false);
    }
    void Update()
    {
        // 122 is the level value Click sets when the home button sends the player to the loading
        // scene.
        if (GameManager.cur_level == 122 || GameManager.cur_level == 0)
        {
            return;
        }
    }
    /// <summary>
    /// 隐藏设置按钮
    /// </summary>
    void HideSetting()
    {
        showTime = 0;
        isShowSetting = false;
        // Toggles on root's active state. When root is showing, the four buttons fly into
        // setting_btn and fade out, and HideBTN turns them off once root's tween ends. Otherwise
        // they are turned back on first so their tweens can be seen.
        if (root.gameObject.activeSelf)
        {
            root.GetChild(0).gameObject.SetActive(false);
            removeAD_btn.DOMove(setting_btn.position, 0.3f);
            btn_home.DOMove(setting_btn.position, 0.3f);
            voice_btn.DOMove(setting_btn.position, 0.3f);
            btn_moreGame.DOMove(setting_btn.position, 0.3f);
            // DOTween fires OnKill both when the tween completes and when it is killed early, so
            // HideBTN runs in either case.
            root.DOLocalMoveY(256, 0.3f).OnKill(HideBTN);
            removeAD_btn.GetComponent<Image>().DOFade(0, 0.25f);
            btn_home.GetComponent<Image>().DOFade(0, 0.25f);
            voice_btn.GetComponent<Image>().DOFade(0, 0.25f);
            btn_moreGame.GetComponent<Image>().DOFade(0, 0.25f);
        }
        else
        {
            showBtn();
            // These local positions are the spread-out layout the collapse branch moves away from.
            // Changing the layout in the scene means changing these numbers too.
            removeAD_btn.DOLocalMove(new Vector3(50, 136, 0), 0.3f);
            btn_home.DOLocalMove(new Vector3(29, 61, 0), 0.3f);
            voice_btn.DOLocalMove(new Vector3(-34, -7, 0), 0.3f);
            btn_moreGame.DOLocalMove(new Vector3(-124, -29, 0), 0.3f);

            root.DOLocalMoveY(176, 0.3f);
            // root's first child comes back only after removeAD_btn has finished fading in, the
            // reverse of collapsing, where it is hidden before anything moves.
            removeAD_btn.GetComponent<Image>().DOFade(1, 0.3f).OnComplete(() => { root.GetChild(0).gameObject.SetActive(true); });
            btn_home.GetComponent<Image>().DOFade(1, 0.3f);
            voice_btn.GetComponent<Image>().DOFade(1, 0.3f);
            btn_moreGame.GetComponent<Image>().DOFade(1, 0.3f);
        }
    }

    /// <summary>
    /// Runs at the end of the collapse tween. root is turned off last, which is what the next
    /// HideSetting call reads to choose the expand branch.
    /// </summary>
    void HideBTN()
    {
        removeAD_btn.gameObject.SetActive(false);
        btn_home.gameObject.SetActive(false);
        voice_btn.gameObject.SetActive(false);
        btn_moreGame.gameObject.SetActive(false);
        root.gameObject.SetActive(false);
    }
    void showBtn()
    {
        removeAD_btn.gameObject.SetActive(true);
        btn_home.gameObject.SetActive(true);
        voice_btn.gameObject.SetActive(true);
        btn_moreGame.gameObject.SetActive(true);
        root.gameObject.SetActive(true);
    }
    /// <summary>
    /// Toggles the inventory panel by itemRootShow's active state: closing slides it to y -572,
    /// opening slides it to y -46. beibao and openBeibao swap visibility so only one of them shows
    /// at a time.
    /// </summary>
    void showInventory()
    {
        if (itemRootShow.gameObject.activeSelf)
        {
            huiquBtn.gameObject.SetActive(false);
            // Uses OnKill, so heid1 still hides the panel and its parent if this slide is killed
            // before it finishes.
            itemRootShow.DOLocalMoveY(-572, 0.2f).OnKill(heid1);
        }
        else
        {
            // The parent is turned on first, because a child under an inactive parent stays
            // invisible even when it is itself active.
            itemRootShow.parent.gameObject.SetActive(true);
            itemRootShow.gameObject.SetActive(true);
            beibao.gameObject.SetActive(false);
            openBeibao.gameObject.SetActive(true);
            // huiquBtn stays hidden until show1 runs at the end of the slide, so it cannot be
            // pressed while the panel is moving.
            itemRootShow.DOLocalMoveY(-46, 0.2f).OnKill(show1);
        }
    }
    void heid1()
    {
        itemRootShow.gameObject.SetActive(false);
        beibao.gameObject.SetActive(true);
        openBeibao.gameObject.SetActive(false);
        // The parent goes off last, undoing the first step of the opening branch in showInventory.
        itemRootShow.parent.gameObject.SetActive(false);
    }
    void show1()
    {
        huiquBtn.gameObject.SetActive(true);
    }
    //按钮点击事件绑定
    public void Click(Transform tr)
    {
        // The sound plays before the branch is chosen, so every registered button makes it,
        // including ones that no branch handles.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn_help)
        {
            GameManager.GetInstance().reqHelp();
        }
        else if (tr == btn_home)
        {
            // Without an ad_script instance the home button does nothing at all, and the scene
            // does not change.
            if (ad_script.instance == null)
            {
                return;
            }
            ad_script.GetInstance().hiedBanner();
            // Setting the level to 122 before the async load makes Update return early on the
            // frames before the loading scene takes over.
            GameManager.cur_level = 122;
            Application.LoadLevelAsync("loading");
        }
        else if (tr == btn_dianzan)
        {
            // showTime is zeroed both here and in the gold branch before leaving for the other
            // screen.
            showTime = 0;
            GameManager.GetInstance().goToPJ();
        }
        else if (tr == btn_moreGame)
        {
            GameManager.GetInstance().moGame();
        }
        else if (tr == removeAD_btn || tr == storeBtn)
        {
            // Both buttons open the same store view through GameManager.
            GameManager.GetInstance().showStore();
        }
        else if (tr == removeAD_btn2)
        {
            // removeAD_btn2 calls the static BuyAD directly, unlike removeAD_btn, which opens the
            // store.
            GameManager.BuyAD();
        }
        else if (tr == beibao || tr == huiquBtn || tr == openBeibao || tr == beibao2)
        {
            // Any of these four buttons toggles the same panel, so pressing one while it is open
            // closes it.
            showInventory();
        }
        else if (tr == addGoldRoot)
        {
            showTime = 0;
            // The gold button and vedio_btn both load the ADPanel prefab under this transform.
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", transform);
        }
        else if (tr == voice_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", transform);
        }
        else if (tr == setting_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/setingPanel", transform);
        }
        else if (tr == vedio_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", transform);
        }
        else if (tr == shouHui_btn)
        {
        }
        else if (tr == lookBtn)
        {
            // Uses the name of the object gameSceneManager reports as selected; showLookItem
            // chooses the panel from that name.
            showLookItem(gameSceneManager.instance.GetSelectOBJ().name);
        }
        else if (tr == chenjiu_btn)
        {
            // chenjiu_btn and achievementBtn load two different prefabs, CJPanel and Achievement.
            PanelManager.GetInstance().LoadOther("Prefabs/public/CJPanel", transform);
        }
        else if (tr == achievementBtn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/Achievement", transform);
        }
    }
    /// <summary>
    /// Turns every slot back into an empty one without changing the slot count. It hides the icon
    /// and highlight, removes the Button's listeners, and renames the slot "item", the name
    /// selectItem treats as an empty slot.
    /// </summary>
    void deleImage()
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            Transform tr = itemRoot.GetChild(i);
            tr.Find("daoju").gameObject.SetActive(false);
            tr.Find("Image_jihuo").gameObject.SetActive(false);
            tr.GetComponent<Button>().onClick.RemoveAllListeners();
            tr.name = "item";
        }
    }
    /// <summary>
    /// 向背包加道具
    /// </summary>
    public void initAddItem(string itemName)
    {
        // itemCount goes up before it is used, so itemCount - 1 is the new item's index: the first
        // item goes to slot 0, the sixth to slot 5.
        itemCount++;
        itemListName.Add(itemName);
        Transform tr;
        // The first six items reuse the slots initItemRoot built. From the seventh on, a clone is
        // appended at the end, which matches itemCount - 1 only while the child count equals the
        // items already held.
        if (itemCount <= 6)
        {
            tr = itemRoot.GetChild(itemCount - 1);
        }
        else
        {
            tr = Instantiate(itemClone);
            // Passing false keeps the clone's local layout values instead of its world position,
            // so it lines up like the built slots.
            tr.SetParent(itemRoot, false);
            tr.gameObject.SetActive(true);
        }
        // The icon path is "item" plus the level plus the item name, so level 1 with item "xin"
        // loads "item1/xin". If that sprite is missing, the "default" sprite is used.
        string url = "item" + GameManager.cur_level + "/";
        Sprite sp = Resources.Load(url + itemName, typeof(Sprite)) as Sprite;
        if (sp == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            sp = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        // The slot is named after the item. deleItem searches the slots by this name, and
        // selectItem passes it on to hasEvent and ShowText.
        tr.name = itemName;
        GameObject tr1 = tr.Find("daoju").gameObject;
        tr1.GetComponent<Image>().sprite = sp;
        NewEventInterface.AddOnEvent(tr, selectItem, "ButtononClick");
        tr1.SetActive(true);

        int num = 0;
        // With fewer than seven slots the height stays at six slots, 94 * 6 + 10 = 574. With eight
        // items it becomes 94 * 8 + 10 = 762.
        if (itemRoot.childCount < 7)
        {
            num = 6;
        }
        else
        {
            num = itemCount;
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * num + 10);
    }
    public void addItem(string itemName)
    {
        initAddItem(itemName);
    }

    /// <summary>
    /// Removes one held item. If the name is not in itemListName, or SQLManager.UseItem returns
    /// false, it returns with the count, the list and the slots unchanged.
    /// </summary>
    public void deleItem(string itemName)
    {
        if (!itemListName.Contains(itemName))
        {
            print("没有该道具--" + itemName);
            return;
        }
        if(!SQLManager.GetInstance().UseItem(itemName))
        {
            return;
        }
        itemCount--;
        // ArrayList.Remove drops only the first matching entry, so if a name appears twice, one
        // copy stays.
        itemListName.Remove(itemName);
        // In the six fixed slots, the slots are wiped and the remaining names redrawn from index
        // 0, so no gap is left. For example, holding a, b, c and removing b gives slots a, c and
        // an empty third slot.
        if (itemRoot.childCount < 7)
        {
            deleImage();
            for (int i = 0; i < itemListName.Count; i++)
            {
                addItem1((string)itemListName[i], i);
            }
        }
        else
        {
            // With more than six slots, the first slot named itemName is destroyed.
            // DestroyImmediate makes the childCount check below already see one fewer slot.
            for (int i = 0; i < itemRoot.childCount; i++)
            {
                if (itemRoot.GetChild(i).name == itemName)
                {
                    DestroyImmediate(itemRoot.GetChild(i).gameObject);
                    break;
                }
            }
        }
        int num = 0;
        if (itemRoot.childCount < 7)
        {
            num = 6;
            // Once the strip is back to six slots, the content is moved back to y 0 so the fixed
            // slots are in view.
            itemRoot.localPosition = new Vector3(itemRoot.localPosition.x, 0, 0);
        }
        else
        {
            num = itemCount;
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * num + 10);
        // lookBtn is hidden after each successful removal.
        heidLookItem();
    }
    /// <summary>
    /// Draws an item's icon into the slot at index, the same way initAddItem does, but leaves
    /// itemCount and itemListName untouched. deleItem uses it to redraw after a removal.
    /// </summary>
    private void addItem1(string itemName, int index)
    {
        Transform tr;
        // Indices 0 to 5 always reuse the existing fixed slots.
        if (index < 6)
        {
            tr = itemRoot.GetChild(index);
        }
        else if (itemRoot.GetChild(index) == null)
        {
            tr = Instantiate(itemClone);
            tr.SetParent(itemRoot, false);
            tr.gameObject.SetActive(true);
        }
        else
        {
            tr = itemRoot.GetChild(index);
        }
        string url = "item" + GameManager.cur_level + "/";
        Sprite sp = Resources.Load(url + itemName, typeof(Sprite)) as Sprite;
        if (sp == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            sp = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        tr.name = itemName;
        GameObject tr1 = tr.Find("daoju").gameObject;
        tr1.GetComponent<Image>().sprite = sp;
        NewEventInterface.AddOnEvent(tr, selectItem, "ButtononClick");
        tr1.SetActive(true);
    }
    /// <summary>
    /// Rebuilds the whole strip from gameSceneManager's itemList rather than from itemListName.
    /// </summary>
    public void updataItemList()
    {
        intItemList();
    }

    /// <summary>
    /// Builds and sizes at least six slots, as addItem expects: 3 items gives 574, 10 items gives
    /// 94*10+10 = 950.
    /// </summary>
    public void initItemRoot(int item_count)
    {
        // Destroyed immediately, last first, so the new slots below start at index 0.
        for (int i = itemRoot.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(itemRoot.GetChild(i).gameObject);
        }
        int num = 0;
        if (item_count < 7)
        {
            num = 6;
        }
        else
        {
            num = item_count;
        }

        for (int i = 0; i < num; i++)
        {
            Transform tr = Instantiate(itemClone);
            tr.SetParent(itemRoot, false);
            tr.gameObject.SetActive(true);
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * num + 10);
    }
    /// <summary>
    /// 清除点击道具时的选中状态
    /// </summary>
    public void clearSeleObj(GameObject go)
    {
        // Turns off the highlight on every slot, the same loop selectItem runs before marking the
        // chosen one.
        int count = itemRoot.childCount;
        for (int i = 0; i < count; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Recreates the slots for the list's size and fills them in order. It stops at the first name
    /// with no sprite, without the default fallback, which leaves that slot and all later slots
    /// empty. itemCount and itemListName are not changed here.
    /// </summary>
    void intItemList()
    {
        List<string> list = gameSceneManager.instance.itemList;
        initItemRoot(list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            // Same path rule as initAddItem: "item" plus the level, a slash, and the item name.
            string url = "item" + GameManager.cur_level + "/";
            Sprite sp = Resources.Load(url + list[i], typeof(Sprite)) as Sprite;
            if (sp == null)
            {
                print(list[i]);
                print("没有找到资源");
                return;
            }
            itemRoot.GetChild(i).name = list[i];
            GameObject tr = itemRoot.GetChild(i).Find("daoju").gameObject;
            tr.GetComponent<Image>().sprite = sp;
            NewEventInterface.AddOnEvent(itemRoot.GetChild(i), selectItem, "ButtononClick");
            tr.SetActive(true);
        }
    }

    /// <summary>
    /// 选中道具时触发
    /// </summary>
    public void selectItem(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/lookItem");
        int count = itemRoot.childCount;
        // All highlights are cleared first, so at most one slot stays marked after a selection.
        for (int i = 0; i < count; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
        if (tr != null)
        {
            tr.Find("Image_jihuo").gameObject.SetActive(true);
            // A slot still named "item" holds no item. Its highlight is turned back off and the
            // selection is cleared with null.
            if (tr.name == "item")
            {
                tr.Find("Image_jihuo").gameObject.SetActive(false);
                gameSceneManager.instance.onSelectItem(null);
            }
        }
        gameSceneManager.instance.onSelectItem(tr.gameObject);
        // The slot name decides which event panel hasEvent opens, and the same name is given to
        // ShowText.
        hasEvent(tr.name);
        ShowText.instance.showText(tr.name);
    }

    /// <summary>
    /// 获得道具时触发
    /// 取决于是否持久化
    /// </summary>
    public void GetItem(Transform item, string itemName, bool dontDestoryItemByLoad = true, int useTimes = 1)
    {
        // The item is stored with count 1 and the given useTimes before any animation, so it is
        // recorded even when item is null.
        SQLManager.GetInstance().AddItem(itemName, 1, useTimes);
        // With no source object there is nothing to animate, and the item is registered with
        // gameSceneManager at once.
        if (item == null)
        {
            gameSceneManager.instance.getItem(itemName);
            return;
        }
        // A clone is animated so the original stays in the scene. It is created at the original's
        // pose and parent, then moved under this UI with world position kept, so it starts where
        // the original was.
        GameObject obj = Instantiate(item.gameObject, item.position, item.rotation, item.parent);
        item = obj.transform;
        item.SetParent(transform, true);
        item.gameObject.SetActive(true);
        item.GetComponent<Image>().material = null;
        // Moves to this UI's local origin while doubling in size over 0.5 s. The OnKill hook
        // starts the second leg when the scale tween ends.
        item.DOLocalMove(new Vector3(0, 0, 0), 0.5f);
        item.DOScale(2, 0.5f).OnKill(() =>
        {
            onOver1(item, itemName);
        });
    }
    /// <summary>
    /// Shrinks the clone to 0 while it flies toward the inventory, both over 0.5 s. onOver2 runs
    /// when the shrink ends.
    /// </summary>
    void onOver1(Transform item, string itemName)
    {
        item.DOScale(0, 0.5f).OnKill(() => { onOver2(item, itemName); });
        if (itemRootShow.gameObject.activeSelf)
        {
            if (itemCount < 4)
            {
                // With the panel open and itemCount below 4, the target y is 100 - (itemCount - 1)
                // * 100: 100 for one item, 0 for two, -100 for three. At four or more the target y
                // is fixed at -484 + 321 = -163.
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, 100 - (itemCount - 1) * 100, 0), 0.5f);
            }
            else
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, -484 + 321, 0), 0.5f);
            }
        }
        else
        {
            // With the panel closed, the clone heads to the inventory button's local position.
            item.DOLocalMove(beibao.transform.localPosition, 0.5f);
        }
    }
    /// <summary>
    /// The clone is hidden and destroyed, and the item is handed to gameSceneManager.getItem only
    /// after the whole animation has run.
    /// </summary>
    void onOver2(Transform item, string itemName)
    {
        item.gameObject.SetActive(false);
        gameSceneManager.instance.getItem(itemName);
        DestroyObject(item.gameObject);
    }
    /// <summary>
    /// 展示查看道具的按钮
    /// </summary>
    void showLookItem(string name)
    {
        // Every name except g5_tuzi_LookItem opens Event_Look in showOBJ6 and sends it "show".
        // That one opens Event_g5_tuzi_LookItem from ComonPanel/ in showOBJ7, and no message is
        // sent.
        if (name != "g5_tuzi_LookItem")
        {
            closePanel(showOBJ6);
            // closePanel first steps back from the other open panels. A new panel is loaded only
            // when the field is null or its panel is hidden, so an active one is reused.
            if (showOBJ6 == null || !showOBJ6.gameObject.activeSelf)
            {
                showOBJ6 = PanelManager.GetInstance().Load("", "Event_Look", false, true) as GameObject;
            }
            showOBJ6.SendMessage("show");
        }
        else
        {
            closePanel(showOBJ7);
            if (showOBJ7 == null || !showOBJ7.gameObject.activeSelf)
            {
                showOBJ7 = PanelManager.GetInstance().Load("ComonPanel/", "Event_g5_tuzi_LookItem", false, true) as GameObject;
            }
        }
    }
    /// <summary>
    /// Hides lookBtn if it is showing. deleItem calls this after each successful removal.
    /// </summary>
    public void heidLookItem()
    {
        if (lookBtn.gameObject.activeSelf)
        {
            lookBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 选中道具时触发事件
    /// </summary>
    void hasEvent(string name)
    {
        // The "_zhi" check comes before any level table and returns. A name containing "_zhi"
        // opens Event_zhi, but one that also contains "g1_bolipian" falls through to the level
        // check.
        if (name.Contains("_zhi") && !name.Contains("g1_bolipian"))
        {
            closePanel(zhiOBJ);
            if (zhiOBJ == null || !zhiOBJ.gameObject.activeSelf)
            {
                zhiOBJ = PanelManager.GetInstance().Load("", "Event_zhi", false, true) as GameObject;
            }
            zhiOBJ.SendMessage("show");
            return;
        }

        // Only level 1 has a name table reached from here; other levels open nothing beyond the
        // "_zhi" case.
        if (GameManager.cur_level == 1)
        {
            level1Event(name);
        }
    }
    /// <summary>
    /// Matches exact item names to level-1 event panels, each stored in a showOBJ field using the
    /// reuse pattern from showLookItem. r1zh1 and riji share showOBJ6, which showLookItem also uses
    /// for Event_Look.
    /// </summary>
    void level1Event(string name)
    {
        if (name == "YiLaGuan")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_yilaguan", false, true);
            }
        }
        else if (name == "dangan")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || !showOBJ3.gameObject.activeSelf)
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_Dangan", false, true);
            }
        }
        else if (name == "shuji")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_ShuJi", false, true);
            }
        }
        else if (name == "lvpian2")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || !showOBJ4.gameObject.activeSelf)
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_Lvpian", false, true);
            }
        }
        else if (name == "zh1tiao")
        {
            closePanel(showOBJ5);
            if (showOBJ5 == null || !showOBJ5.gameObject.activeSelf)
            {
                showOBJ5 = gameSceneManager.instance.showPanel("Event_Ditu", false, true);
            }
        }
        else if (name == "r1zh1")
        {
            closePanel(showOBJ6);
            if (showOBJ6 == null || !showOBJ6.gameObject.activeSelf)
            {
                showOBJ6 = gameSceneManager.instance.showPanel("Event_r1zh1", false, true);
            }
        }
        else if (name == "riji")
        {
            closePanel(showOBJ6);
            if (showOBJ6 == null || !showOBJ6.gameObject.activeSelf)
            {
                showOBJ6 = gameSceneManager.instance.showPanel("Event_riji", false, true);
            }
        }
        else if (name == "xin")
        {
            closePanel(showOBJ7);
            if (showOBJ7 == null || !showOBJ7.gameObject.activeSelf)
            {
                showOBJ7 = gameSceneManager.instance.showPanel("Event_xin", false, true);
            }
        }
    }
    /// <summary>
    /// Calls gameSceneManager.lastPanel(false, false) once for each tracked panel that is active
    /// and is not selfobj, so two other open panels mean two steps back. Unity's bool conversion on
    /// objects treats null and destroyed panels alike as absent.
    /// </summary>
    void closePanel(GameObject selfobj)
    {
        if (zhiOBJ && zhiOBJ.gameObject.activeSelf && selfobj != zhiOBJ)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (zhi1OBJ && zhi1OBJ.gameObject.activeSelf && selfobj != zhi1OBJ)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ1 && showOBJ1.gameObject.activeSelf && selfobj != showOBJ1)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ2 && showOBJ2.gameObject.activeSelf && selfobj != showOBJ2)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ3 && showOBJ3.gameObject.activeSelf && selfobj != showOBJ3)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ4 && showOBJ4.gameObject.activeSelf && selfobj != showOBJ4)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ5 && showOBJ5.gameObject.activeSelf && selfobj != showOBJ5)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ6 && showOBJ6.gameObject.activeSelf && selfobj != showOBJ6)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ7 && showOBJ7.gameObject.activeSelf && selfobj != showOBJ7)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }

        if (showOBJ8 && showOBJ8.gameObject.activeSelf && selfobj != showOBJ8)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ9 && showOBJ9.gameObject.activeSelf && selfobj != showOBJ9)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ10 && showOBJ10.gameObject.activeSelf && selfobj != showOBJ10)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ11 && showOBJ11.gameObject.activeSelf && selfobj != showOBJ11)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ12 && showOBJ12.gameObject.activeSelf && selfobj != showOBJ12)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ13 && showOBJ13.gameObject.activeSelf && selfobj != showOBJ13)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ14 && showOBJ14.gameObject.activeSelf && selfobj != showOBJ14)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ15 && showOBJ15.gameObject.activeSelf && selfobj != showOBJ15)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }

        if (commonOBJ1 && commonOBJ1.gameObject.activeSelf && selfobj != commonOBJ1)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (commonOBJ2 && commonOBJ2.gameObject.activeSelf && selfobj != commonOBJ2)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (commonOBJ3 && commonOBJ3.gameObject.activeSelf && selfobj != commonOBJ3)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (commonOBJ4 && commonOBJ4.gameObject.activeSelf && selfobj != commonOBJ4)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
    }

    //LEVEL8事件
    void doScene8Event(string name)
    {
        // Uses the same pattern as level1Event with this scene's item names. Names that match no
        // branch open nothing.
        if (name == "L3_3_riji")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_riji", false, true);
            }
        }
        else if (name == "L3_3_shizijia")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_shizijia", false, true);
            }
        }
    }
    //LEVEL1事件
    void doScene1Event(string name)
    {
        // Only L1_1_ruyuanZM opens a panel here, stored in showOBJ1.
        if (name == "L1_1_ruyuanZM")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_ruyuanZM", false, true);
            }
        }
    }

    /// <summary>
    /// Only L2_1_tip opens a panel here, stored in showOBJ1.
    /// </summary>
    void doScene2Event(string name)
    {
        if (name == "L2_1_tip")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_tip", false, true);
            }
        }
    }

    /// <summary>
    /// L3_bolisuip uses showOBJ1 and L3_kong uses showOBJ2, so the two panels can be tracked at the
    /// same time.
    /// </summary>
    void doScene7Event(string name)
    {
        if (name == "L3_bolisuip")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_bolisuip", false, true);
            }
        }
        else if (name == "L3_kong")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_kong", false, true);
            }
        }
    }

    /// <summary>
    /// The three names use showOBJ1, showOBJ2 and showOBJ4; showOBJ3 is not used in this scene's
    /// table.
    /// </summary>
    void doScene3Event(string name)
    {
        if (name == "L2_2_book")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_book", false, true);
            }
        }
        else if (name == "L2_2_bingli")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_bingli", false, true);
            }
        }
        else if (name == "L2_2_xinfeng")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || !showOBJ4.gameObject.activeSelf)
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_xinfen", false, true);
            }
        }
    }
    /// <summary>
    /// The three names use showOBJ1 to showOBJ3, one field per panel.
    /// </summary>
    void doScene4Event(string name)
    {
        if (name == "L2_guanzi")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_guanzi", false, true);
            }
        }
        else if (name == "L2_konggz")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_konggz", false, true);
            }
        }
        else if (name == "L2_xinjian")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || !showOBJ3.gameObject.activeSelf)
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_xinjian", false, true);
            }
        }
    }
    void doScene5Event(string name)
    {
        // Matches any name containing L5_suiTie rather than one exact name. "show" is sent every
        // time, including when an already active panel is reused.
        if (name.Contains("L5_suiTie"))
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_tieSui", false, true);
            }
            showOBJ1.SendMessage("show");
        }
    }

    void doScene6Event(string name)
    {
        // L6_suipian opens Event_suizhi in showOBJ1, and L6_dianhuahaoma opens Event_dianhuahaoma
        // in showOBJ2.
        if (name == "L6_suipian")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_suizhi", false, true);
            }
        }
        else if (name == "L6_dianhuahaoma")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_dianhuahaoma", false, true);
            }
        }
    }

}
