/*
 * Plays rock-paper-scissors against a scripted opponent. Three wins with no loss between them open
 * the puzzle, and three losses show the fail objects. CQ starts a round with the player's choice;
 * while isBH is set, Update cycles both hands, and two seconds later JSBH stops the cycling and
 * shakes bz, whose completion calls PD. PD reveals both throws, scores the round and sets the
 * opponent's next throw from the pair just played.
 */
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class shitoujiandaobu : baseGuizi {
    /// <summary>
    /// Current win streak: a loss resets it, a tie leaves it as it is.
    /// </summary>
    int lianjishu;
    /// <summary>
    /// Lives left: each loss removes one and hides one heart.
    /// </summary>
    int playerHp = 3;
    int thisplayerOJBK;
    /// <summary>
    /// The opponent's next throw, 0 to 2; it starts at 1, and PD replaces it after every round.
    /// </summary>
    int thisnpcOJBK = 1;
    float speed = 0.1f;
    float time;
    bool isBH;
    public Transform L;
    public Transform R;
    public Transform bz;
    public Transform statetra;
    public Transform wp;
    public Transform php;
    public Text t;
    public GameObject win;
    public GameObject lost;
    public int index;
    public bool isStart;
    int downResult;
    public GameObject otherOP;
    public GameObject op;
    List<string> npcTalk = new List<string>();
    bool isInit = true;
    void OnEnable()
    {
    }
    // Use this for initialization
    void Start()
    {
        time = speed;
        Init();
        // Ids 160 to 164 fill npcTalk with five lines, indexed 0 to 4 in PD.
        for (int i = 160; i < 165; i++)
        {
            npcTalk.Add(otherInfo.getInfo(i));
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isBH)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = speed;
                LRHide();
                // index runs 0, 1, 2, 0, so one child of each hand shows at a time, changing every
                // 0.1 seconds.
                L.GetChild(index).gameObject.SetActive(true);
                R.GetChild(index).gameObject.SetActive(true);
                if (index == 2) index = 0;
                else index++;
            }
        }
    }
    void Init()
    {
        // Hides all three streak marks; it runs only once, from Start.
        wp.GetChild(0).gameObject.SetActive(false);
        wp.GetChild(1).gameObject.SetActive(false);
        wp.GetChild(2).gameObject.SetActive(false);
    }
    void LRHide()
    {
        for (int i = 0; i < 3; i++)
        {
            L.GetChild(i).gameObject.SetActive(false);
            R.GetChild(i).gameObject.SetActive(false);
        }
    }
    public void CQ(int id)
    {
        t.text = string.Empty;
        win.gameObject.SetActive(false);
        lost.gameObject.SetActive(false);
        
        
        // isStart blocks new choices until PD clears it, so a click during a round only clears the
        // texts.
        if (!isStart) {
            statetra.DOLocalMoveX(-700, 0.5f);
            isStart = true;
            isBH = true;
            thisplayerOJBK = id;
            // Invoke calls JSBH by name after 2 seconds, which sets how long the shuffle lasts.
            Invoke("JSBH", 2f);
        }
    }
    void JSBH()
    {
        bz.DOScale(1,0.2f);
        // PD runs only when the 1-second shake ends, so the result appears about three seconds
        // after the choice.
        bz.DOShakePosition(1f, new Vector3(0, 50, 0), 20, 90).OnComplete(PD);
        isBH = false;
        LRHide();
    }
    public void TextHide()
    {
        win.gameObject.SetActive(false);
        lost.gameObject.SetActive(false);
    }
    void PD()
    {
        // Player against NPC: 1 beats 2, 2 beats 0 and 0 beats 1; the reverse pairs are losses
        // and equal throws are ties.
        bz.DOScale(0,0);
        // Each chosen hand is made transparent, shown, and faded in over 0.5 seconds.
        L.GetChild(thisplayerOJBK).GetComponent<Image>().color = new Color(1f,1f,1f,0f);
        L.GetChild(thisplayerOJBK).gameObject.SetActive(true);
        L.GetChild(thisplayerOJBK).GetComponent<Image>().DOFade(1, 0.5f);
        R.GetChild(thisnpcOJBK).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        R.GetChild(thisnpcOJBK).gameObject.SetActive(true);
        R.GetChild(thisnpcOJBK).GetComponent<Image>().DOFade(1, 0.5f);
        statetra.DOLocalMoveX(-491, 0.5f);
        isStart = false;
        // After a tie the opponent moves on: 0 to 1, 1 to 2, 2 to 0.
        if (thisplayerOJBK == 0 && thisnpcOJBK == 0)
        {
            PJ();
            t.text = npcTalk[3];
            thisnpcOJBK = 1;
            return;
        }
        if (thisplayerOJBK == 1 && thisnpcOJBK == 1)
        {
            PJ();
            t.text = npcTalk[4];
            thisnpcOJBK = 2;
            return;
        }
        if (thisplayerOJBK == 2 && thisnpcOJBK == 2)
        {
            PJ();
            t.text = npcTalk[2];
            thisnpcOJBK = 0;
            return;
        }
        if (thisplayerOJBK == 1 && thisnpcOJBK == 0)
        {
            SOver();
            t.text = npcTalk[0];
            thisnpcOJBK = 0;
            return;
        }
        if (thisplayerOJBK == 1 && thisnpcOJBK == 2)
        {
            SWin();
            t.text = npcTalk[1];
            thisnpcOJBK = 0;
            return;
        }
        if (thisplayerOJBK == 2 && thisnpcOJBK == 0)
        {
            SWin();
            t.text = npcTalk[1];
            thisnpcOJBK = 1;
            return;
        }
        if (thisplayerOJBK == 2 && thisnpcOJBK == 1)
        {
            SOver();
            t.text = npcTalk[0];
            thisnpcOJBK = 1;
            return;
        }
        if (thisplayerOJBK == 0 && thisnpcOJBK == 1)
        {
            SWin();
            t.text = npcTalk[1];
            thisnpcOJBK = 2;
            return;
        }
        if (thisplayerOJBK == 0 && thisnpcOJBK == 2)
        {
            SOver();
            t.text = npcTalk[0];
            thisnpcOJBK = 2;
            return;
        }
    }


    void SWin()
    {
        win.gameObject.SetActive(true);
        lianjishu++;
        // Streak marks fill wp children 0 to 2, one per win, and the third straight win also calls
        // onOpen.
        if (lianjishu == 1)
        {
            wp.GetChild(0).gameObject.SetActive(true);
        }
        else if (lianjishu == 2)
        {
            wp.GetChild(1).gameObject.SetActive(true);
        }
        if (lianjishu == 3)
        {
            wp.GetChild(2).gameObject.SetActive(true);
            this.onOpen();
        }
    }

    void SOver()
    {
        //HP UI
        lost.gameObject.SetActive(true);
        // A loss clears the streak and all of its marks.
        lianjishu = 0;
        wp.GetChild(0).gameObject.SetActive(false);
        wp.GetChild(1).gameObject.SetActive(false);
        wp.GetChild(2).gameObject.SetActive(false);
        playerHp--;
        // Hearts go from php child 2 down to child 0; at zero lives op and otherOP are shown.
        if (playerHp == 2)
        {
            php.GetChild(2).gameObject.SetActive(false);
        }
        else if (playerHp == 1)
        {
            php.GetChild(1).gameObject.SetActive(false);
        }
        else if (playerHp == 0)
        {
            php.GetChild(0).gameObject.SetActive(false);
            op.SetActive(true);
            otherOP.SetActive(true);
        }
    }
    void PJ()
    {
    }
}
