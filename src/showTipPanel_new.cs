/*
 * showTalk activates the panel, sets its text from otherInfo.getInfo and starts a hide coroutine
 * that waits showTime seconds, deactivates the panel and then runs the callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 定时提示面板：显示 showTime 秒后隐藏，然后回调。
/// </summary>
public class showTipPanel_new : MonoBehaviour
{
    public delegate void OverCallback();

    Text text;

    void Awake()
    {
        text = transform.Find("Text").GetComponent<Text>();
    }

    public void showTalk(int id, float showTime, OverCallback cb = null)
    {
        gameObject.SetActive(true);
        text.text = otherInfo.getInfo(id);
        // A new tip cancels the previous tip's pending hide, and that callback then never runs.
        StopAllCoroutines();
        StartCoroutine(hide(showTime, cb));
    }

    IEnumerator hide(float showTime, OverCallback cb)
    {
        yield return new WaitForSeconds(showTime);
        gameObject.SetActive(false);
        if (cb != null)
        {
            cb();
        }
    }
}
