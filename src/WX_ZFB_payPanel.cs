/*
 * Shows a purchase-choice popup that scales in on Awake and shrinks away before destroying itself.
 * SetpayItem stores the product ID and shows its description and price from PurchaseManager. A pay
 * button shows a wait indicator and hands the purchase to WX_ZFB_PayManager. Any click on the
 * buttons, background, close button or panel closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WX_ZFB_payPanel : MonoBehaviour
{

    Transform root;
    Transform WXBtn;
    Transform ZFBBtn;
    Transform bg;
    Transform closeBtn;

    string productID;
    bool isclose;
    Text productBoby;
    private void Awake()
    {
        root = transform.Find("root");
        productBoby = root.Find("tt").GetComponent<Text>();

        WXBtn = root.Find("WXBtn");
        ZFBBtn = root.Find("ZFBBtn");
        bg = root.Find("bg");
        closeBtn = root.Find("closeBtn");
        root.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.OutBack);
        NewEventInterface.AddOnEvent(WXBtn, Click);
        NewEventInterface.AddOnEvent(ZFBBtn, Click);
        NewEventInterface.AddOnEvent(transform, Click);
        NewEventInterface.AddOnEvent(bg, Click);
        NewEventInterface.AddOnEvent(closeBtn, Click);
    }

    public void SetpayItem(string productID)
    {
        // Must run before a pay button is clicked, because the ID keys the PurchaseManager
        // lookups.
        this.productID = productID;
        productBoby.text = "购买信息：" + PurchaseManager.productBoby[productID] + " " + PurchaseManager.productPrice[productID] + " 元";
    }



    private void Click(Transform tr)
    {
        // Ignores clicks once closing has begun, so a payment starts at most once.
        if (isclose)
        {
            return;
        }

        if (tr == WXBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            WX_ZFB_PayManager.GetInstance().BuyProduct("WX", productID, PurchaseManager.productPrice[productID]);
        }
        else if (tr == ZFBBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            WX_ZFB_PayManager.GetInstance().BuyProduct("ZFB", productID, PurchaseManager.productPrice[productID], PurchaseManager.productBoby[productID]);
        }
        Close();

    }

    private void Close()
    {
        isclose = true;
        // DOTween kills a tween when it completes by default, so OnKill destroys the panel after
        // the 0.4 s shrink.
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
    }
}
