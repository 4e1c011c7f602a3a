/*
 * On enable, first settles a pending grant, then tests the running total. If the firstGold
 * preference is 1, LendMoney grows by 200, the flag is cleared and lendMoney is shown; otherwise
 * Nolend is shown. A total of 1000 or more calls onOpen and then puts sele2 in the first slot of
 * 完成后要打开的物体列表.
 */
using UnityEngine;
using DG.Tweening;

public class FangdongPanduan : baseGuizi {
    public GameObject lendMoney;

    public GameObject Nolend;

    public GameObject duihua7;

    public GameObject sele2;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnEnable()
    {
        Lend();
        Weixie();
    }

    void Lend()
    {
        int a = PlayerPrefs.GetInt("firstGold");
        Debug.Log("1G panduan: " + a);
        if (a == 1)
        {
            LendMoneyCount();
            lendMoney.SetActive(true);
        }
        else
        {
            Nolend.SetActive(true);
        }
    }

    void LendMoneyCount()
    {
        int a = PlayerPrefs.GetInt("LendMoney");
        a += 200;
        PlayerPrefs.SetInt("LendMoney", a);
        // Clearing the flag makes each grant count once; a later enable without a new grant shows
        // Nolend.
        PlayerPrefs.SetInt("firstGold", 0);
    }

    void Weixie()
    {
        int a = PlayerPrefs.GetInt("LendMoney");
        Debug.Log("count: " + a);
        // Five grants of 200 reach the threshold, and it still passes on every later enable.
        if(a >= 1000)
        {
            onOpen();
            GetComponent<baseGuizi>().完成后要打开的物体列表[0] = sele2;
        }
    }
}
