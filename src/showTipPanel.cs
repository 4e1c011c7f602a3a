/*
 * A reusable tip panel: showTalk activates it and sets its text from otherInfo.getInfo, and the
 * NewEventInterface handler only deactivates it, so the same object serves the next tip.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示面板：显示文字表里的提示，点击隐藏，下次 showTalk 再显示。
/// </summary>
public class showTipPanel : MonoBehaviour
{
    Text text;

    void Awake()
    {
        text = transform.Find("Text").GetComponent<Text>();
        NewEventInterface.AddOnEvent(transform, Hide);
    }

    public void showTalk(int id)
    {
        gameObject.SetActive(true);
        text.text = otherInfo.getInfo(id);
    }

    void Hide(Transform tr)
    {
        gameObject.SetActive(false);
    }
}
