using UnityEngine;

public class FangdongPanduan1 : baseGuizi {

    public GameObject give;

    public GameObject noGive;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// Pays 1000 from curGold when enough is held, e.g. 1500 leaves 500; otherwise nothing is
    /// deducted.
    /// </summary>
    private void OnEnable()
    {
        int a = PlayerPrefs.GetInt("curGold");
        if (a >= 1000)
        {
            give.SetActive(true);
            PlayerPrefs.SetInt("curGold", a - 1000);
        }
        else
        {
            noGive.SetActive(true);
        }
    }
}
