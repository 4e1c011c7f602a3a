/*
 * Runs a dice bet using gold saved in PlayerPrefs. The bet buttons move gold from the total into
 * the stake shown in cGoldText, and the return button refunds it. StartGame reads the toggles,
 * locks the stake and starts a five-second wait with TimerCount shown. CountTime then freezes the
 * holder, and WinOrLose rolls a number whose range depends on where the holder sits. It shows that
 * face and pays double the stake on a correct call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouZi : baseGuizi
{
    public Transform holder;//骰子托盘

    public Text goldText;//金币显示text
    public Text cGoldText;//当前金币
    public Image shaiZiImage; //展示哪个骰子图片控件

    public Toggle Dtoggle;
    public Toggle Xtoggle;

    public Button startBtn;//开始游戏按钮
    public Button returnBtn;//回退按钮
    public Button allGBtn;//全压按钮
    public Button hundredBtn;//一百金币按钮
    public Transform showChoose;//

    public Transform clickBtn;//点击改变骰子重力对象

    public Transform timer;//计时器对象
    public Image bucketImage;

    public Image[] robotIcon;   // 0 普通  1 开心
    public Text botText;

    private Sprite[] touzi;//骰子图片动态加载

    private int curGold;//当前金币

    private bool choose;//单双
    private int rNum;//随机数

    /// <summary>
    /// The round's stake. Each bet button sets it to the running stake total, and a win pays it
    /// twice over.
    /// </summary>
    private int outGold;//押注的金币数
    private int firstGold;//玩家第一次玩游戏

    /// <summary>
    /// Seconds CountTime waits before the roll; this matches the five seconds TimerCount counts
    /// down from.
    /// </summary>
    private float countTime = 5;//倒计时区间


    private void OnEnable()
    {
        timer.GetComponent<TimerCount>().enabled = false;       // 关掉计数器
        // A round cut short by disabling the panel leaves the bet panel closed; it opens again here.
        showChoose.GetComponent<Image>().raycastTarget = true;
        goldText.text = GetGold().ToString();
        botText.text = otherInfo.getInfo(135);
    }

    // Start is called before the first frame update
    void Start()
    {
        
        touzi = Resources.LoadAll<Sprite>("TouZi");
        goldText.text = GetGold().ToString();
        NewEventInterface.AddOnEvent(returnBtn.transform, CloseChoosePanel, "onClick");
        NewEventInterface.AddOnEvent(hundredBtn.transform, AddHundredGold, "onClick");
        NewEventInterface.AddOnEvent(allGBtn.transform, GiveAllGold, "onClick");
        NewEventInterface.AddOnEvent(startBtn.transform, StartGame, "onClick");
        NewEventInterface.AddOnEvent(showChoose, OpenChoose, "onClick");
        NewEventInterface.AddOnEvent(clickBtn, UpHolder, "onClick");
    }

    //把骰子往上推的方法
    void UpHolder(Transform go)
    {
        Rigidbody2D rg = holder.GetComponent<Rigidbody2D>();
        // An upward push on the holder; where the holder rests when the wait ends decides the roll
        // range in GetRnum.
        rg.AddForce(new Vector2(0, 150));
    }
    void OpenChoose(Transform go)
    {
        returnBtn.transform.parent.gameObject.SetActive(true);
    }

    void StartGame(Transform go)
    {
        // Nothing starts with an empty stake.
        if (int.Parse(cGoldText.text) > 0)
        {
             shaiZiImage.gameObject.SetActive(false);
         
             ChangeRobotIcon(true,false);
             returnBtn.transform.parent.gameObject.SetActive(false);
            holder.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
            bucketImage.gameObject.SetActive(true);
            bucketImage.GetComponent<Animator>().SetBool("bucketAnim", true);
            // With both toggles on, Xtoggle is checked last and choose ends false. With neither
            // on, choose keeps the previous round's value.
            if (Dtoggle.isOn == true)
            {
                choose = true;
            }

            if (Xtoggle.isOn == true)
            {
                choose = false;
            }
            if (int.Parse(cGoldText.text) > 0)
            {
                // The stake text is cleared, but outGold keeps the amount so WinOrLose can still
                // pay it.
                cGoldText.text = "0";
                // The bet panel cannot be reopened until the result shows, so outGold stays this
                // round's stake.
                showChoose.GetComponent<Image>().raycastTarget = false;
                StartCoroutine(CountTime());
                timer.GetComponent<TimerCount>().enabled = true;
            }

        }

    }

    //全压方法
    void GiveAllGold(Transform go)
    {
        // All remaining gold joins the stake; for example, stake 100 and curGold 300 make a stake
        // of 400 and leave curGold at 0.
        int temp = int.Parse(cGoldText.text);
        temp += curGold;
        outGold = temp;
        cGoldText.text = temp.ToString();
        GoldOpreate(curGold, "-");

    }

    void AddHundredGold(Transform go)
    {
        // Only a full hundred can be added, so this never takes curGold below zero.
        if (curGold >= 100)
        {
            int temp = int.Parse(cGoldText.text);
            temp += 100;
            outGold = temp;
            cGoldText.text = temp.ToString();
            GoldOpreate(100, "-");

        }

    }

    public void CloseChoosePanel(Transform go)
    {
        returnBtn.transform.parent.gameObject.SetActive(false);

        // The whole stake text goes back into curGold.
        GoldOpreate(int.Parse(cGoldText.text), "+");
        cGoldText.text = "0";


    }

    public int GetGold()
    {
       
        curGold = PlayerPrefs.GetInt("curGold");
        firstGold = PlayerPrefs.GetInt("firstGold");


        //第一次打开本关卡发给200金币
        if (firstGold == 0 && curGold <= 0)
        {
            PlayerPrefs.SetInt("curGold", 200);
            PlayerPrefs.SetInt("firstGold", 1);
            curGold = 200;
            return 200;
        }
        return curGold;


    }
    /// <summary>
    /// 加加减减操作
    /// </summary>
    /// <param name="value"></param>
    /// <param name="AddOrCut"></param>
    void GoldOpreate(int value, string AddOrCut)
    {
        switch (AddOrCut)
        {
            case "+":
                curGold += value;
                break;
            case "-":
                curGold -= value;
                break;
            default:
                break;
        }

        goldText.text = curGold.ToString();
        // Every change is saved at once.
        PlayerPrefs.SetInt("curGold", curGold);   // 存储金币数量
    }

    /// <summary>
    /// 改变展示骰子图片方法
    /// </summary>
    /// <param name="id"></param>
    void ChangeTouZiImage(int id)
    {
        shaiZiImage.gameObject.SetActive(true);
        // Face n uses sprite index n - 1.
        shaiZiImage.GetComponent<Image>().sprite = (touzi[id - 1]);
        showChoose.GetComponent<Image>().raycastTarget = true;
    }

    void WinOrLose()
    {
        // ChangeTouZiImage turns this back on a few lines down.
        showChoose.GetComponent<Image>().raycastTarget = false;
    
        rNum = GetRnum();
        Debug.Log(rNum);
        ChangeTouZiImage(rNum);
        // Random.Range with ints excludes the upper bound, so GetRnum gives 1 to 6. The win adds 2
        // * outGold to gold that already lost the stake: a bet of 100 from 200 leaves 100, and a
        // win makes it 300.
        if (rNum <= 3 && rNum >= 1 && choose == false)
        {
           
            GoldOpreate(2 * outGold, "+");
            botText.text = otherInfo.getInfo(136);
            ChangeRobotIcon(false,true);
        }
        else if (rNum <= 6 && rNum >= 4 && choose == true)
        {
            
            GoldOpreate(2 * outGold, "+");
            ChangeRobotIcon(false,true);
            botText.text = otherInfo.getInfo(136);
        }
        else 
        {
            botText.text = otherInfo.getInfo(137);
            ChangeRobotIcon(true,false);
        }
       
    }

    void ChangeRobotIcon(bool norValue, bool happyValue)
    {
        robotIcon[1].gameObject.SetActive(happyValue);
        robotIcon[0].gameObject.SetActive(norValue);
    }

    int GetRnum()
    {

        // A holder whose local y is between 40 and 55 rolls 1 to 3. One between 395 and 408 rolls
        // 4 to 6, and anywhere else rolls 1 to 6.
        if (holder.localPosition.y < 55 && holder.localPosition.y > 40)
        {
            return Random.Range(1, 4);
        }
        if (holder.localPosition.y < 408 && holder.localPosition.y > 395)
        {
            return Random.Range(4, 7);
        }
        return Random.Range(1, 7);
    }
    IEnumerator CountTime()
    {
        yield return new WaitForSeconds(countTime);
        timer.GetComponent<TimerCount>().enabled = false;                                 // timer骰子计时器
        // FreezeAll stops the holder, so its position stays fixed when WinOrLose reads it.
        holder.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        bucketImage.GetComponent<Animator>().SetBool("bucketAnim", false);
        bucketImage.gameObject.SetActive(false);
        WinOrLose();
    }

}
