/*
 * A one-shot message panel: showTalk sets the Text child from otherInfo.getInfo and stores the
 * callback, and the handler registered through NewEventInterface destroys the panel and then runs
 * that callback if one was given.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对话面板：显示文字表里的一段话，点击关闭并回调。
/// </summary>
public class readMessagePanel : MonoBehaviour
{
    public delegate void talkOverCallback();

    Text text;
    talkOverCallback callback;

    void Awake()
    {
        text = transform.Find("Text").GetComponent<Text>();
        NewEventInterface.AddOnEvent(transform, Click);
    }

    public void showTalk(int id, talkOverCallback cb = null)
    {
        text.text = otherInfo.getInfo(id);
        callback = cb;
    }

    void Click(Transform tr)
    {
        // Destroy only takes effect at the end of the frame, so the callback below still runs.
        close();
        if (callback != null)
        {
            callback();
        }
    }

    public void close()
    {
        Destroy(gameObject);
    }
}
