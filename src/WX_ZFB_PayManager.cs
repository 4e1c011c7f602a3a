/*
 * Bridges payments and version checks to the Android activity through AndroidJavaObject calls.
 * BuyProduct starts a "WX" or "ZFB" payment. The result comes back through PayResult_WX or
 * PayResult_ZFB, which forward it by SendMessage to the object and method names stored by
 * UsePayManager. Unless GameManager.是否是审核包 is set, Awake asks the activity for the app version;
 * onReqGetVersion then downloads the latest version number and opens an update panel when that
 * number is higher.
 */
using UnityEngine;
using System.Collections;

public class WX_ZFB_PayManager : MonoBehaviour
{
    private static WX_ZFB_PayManager Instance = null;

    private GameObject CallBOBJ;

    public int Version = 0;
    public int NewVersion = 0;
    public string updataURL;
    string CbSuccessMethod;
    string CbFailMethod;
    string payProductID = string.Empty;
    /// <summary>
    /// Creates a persistent host object on first use; AddComponent runs Awake at once, which also
    /// sets Instance.
    /// </summary>
    public static WX_ZFB_PayManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject go = new GameObject();
            go.name = "WX_ZFB_PayManager";
            Instance = go.AddComponent(typeof(WX_ZFB_PayManager)) as WX_ZFB_PayManager;
        }

        return Instance;
    }

    /// <summary>
    /// Must be called before a payment result arrives, because results are dropped while no
    /// callback object is set.
    /// </summary>
    public void UsePayManager(GameObject cbOBJ, string successMethod, string FailMethod)
    {
        this.CallBOBJ = cbOBJ;
        this.CbSuccessMethod = successMethod;
        this.CbFailMethod = FailMethod;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        if (GameManager.是否是审核包)
        {
            return;
        }
        //检查版本号
        getVersion();

    }
    private void checkVersion()
    {
        StartCoroutine(UploadConfig());
    }

    /// <summary>  
    /// 异步获取最新版本信息  
    /// </summary>  
    /// <returns></returns>  
    IEnumerator UploadConfig()
    {
        // A time-based query value makes the request URL differ over time.
        string random = System.DateTime.Now.ToString("yyyymmddhhmmss");
        WWW www = new WWW(GameManager.updataURL + "/" + GameManager.GameID + ".txt?v=" + random);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
        }
        else
        {
            // The first line must be an integer version and the second the update URL; a
            // non-numeric first line or a one-line reply throws and ends the coroutine. For
            // example, a first line of 3 with Version 2 opens the update panel.
            string[] arr = www.text.Split('\n');
            NewVersion = int.Parse(arr[0]);

            updataURL = arr[1];
            if (NewVersion > Version)
            {
                //提示弹窗
                PanelManager.GetInstance().LoadOther("Prefabs/public/upDataPanel", GameObject.Find("Canvas_ui/Root").transform);

            }

        }



    }

    void getVersion()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //固定写法  
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  //固定写法，获取Android当前activity  
        jo.Call("getVersion");  //调用安卓activity里的方法。字符串方法名传入  
    }

    public void onReqGetVersion(string Version)
    {
        try
        {
            // A version string that fails to parse is swallowed by the empty catch, so no check
            // starts.
            this.Version = int.Parse(Version);
            checkVersion();
        }
        catch
        {

        }

    }
    public void BuyProduct(string type, string productID, float price, string boby = "")
    {
        // The ID is remembered so PayResult_WX can report which product succeeded; a type other
        // than "WX" or "ZFB" starts nothing.
        payProductID = productID;
        if (type == "WX")
        {
            _PayWX(productID, price);
        }
        else if (type == "ZFB")
        {
            _PayZFB(productID, price, boby);
        }
    }
    string GetProductBoby(string productID)
    {
        switch (productID)
        {
            case "XX":
                return "超级大礼包";
            
            default:
                // Unknown IDs fall back to the ID itself as the description.
                return productID;
        }
    }

    public void PayFail(string info)
    {
        if (CallBOBJ != null)
        {
            CallBOBJ.SendMessage(CbFailMethod, info);
        }
    }
    private void _PayWX(string productID, float price)
    {
        string productBoby = GetProductBoby(productID);

        // The price is scaled by 100 before being sent as text, so 6 becomes "600".
        float money = price * 100;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //固定写法  
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  //固定写法，获取Android当前activity  
        jo.Call("getPayWeiXin", productBoby, money + string.Empty);
    }

    public void PayResult_WX(string info)
    {
        // Only "SUCCESS" reports success. "NOTPAY" and "PAYERROR" become failure messages, and any
        // other reply is ignored.
        if (info == "SUCCESS")
        {
            print(payProductID + "  购买成功！");
            if (CallBOBJ != null)
            {
                CallBOBJ.SendMessage(CbSuccessMethod, payProductID);
            }
        }
        else if (info == "NOTPAY")
        {
            PayFail("支付被取消");
        }
        else if (info == "PAYERROR")
        {
            PayFail("支付失败");
        }

    }
    private void _PayZFB(string productID, float price,string productBoby)
    {
        // An empty description falls back to the product ID.
        if (productBoby == string.Empty)
        {
            productBoby = productID;
        }

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //固定写法  
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  //固定写法，获取Android当前activity  
        jo.Call<string>("Alipay", productBoby, productID, price + string.Empty);
    }

    public void PayResult_ZFB(string info)
    {
        // The reply is passed to the success method unchanged, whatever it contains.
        if (CallBOBJ != null)
        {
            CallBOBJ.SendMessage(CbSuccessMethod, info);
        }
    }


    // Update is called once per frame
    void Update()
    {
    }

    //当游戏退出后台时的回调
    void OnApplicationFocus(bool hasFocus)
    {
        if (GameManager.是否是审核包)
        {
            return;
        }

        // Each time the app regains focus, the activity is asked to run reqOrderQuery.
        if (hasFocus)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //固定写法  
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  //固定写法，获取Android当前activity  
            jo.Call("reqOrderQuery");  //调用安卓activity里的方法。字符串方法名传入  
        }


    }



    public void printLog(string log)
    {
        print(log);
    }


}
