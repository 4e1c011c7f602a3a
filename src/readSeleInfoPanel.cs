/*
 * A choice panel: showTalk sets the question from otherInfo.getInfo, activates children sele1,
 * sele2 and so on up to seleNumb, hides the rest, and registers Click on each of them. Click
 * destroys the panel and passes the chosen child's number to the callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择面板：显示问题和前 seleNumb 个选项（子物体 sele1..），点击一个选项回调它的序号并关闭。
/// </summary>
public class readSeleInfoPanel : MonoBehaviour
{
    public delegate void seleOverCallback(int sele);

    Text text;
    seleOverCallback callback;

    void Awake()
    {
        text = transform.Find("Text").GetComponent<Text>();
    }

    public void showTalk(int id, seleOverCallback cb = null, int seleNumb = 4)
    {
        text.text = otherInfo.getInfo(id);
        callback = cb;
        for (int i = 1; transform.Find("sele" + i) != null; i++)
        {
            Transform sele = transform.Find("sele" + i);
            sele.gameObject.SetActive(i <= seleNumb);
            NewEventInterface.AddOnEvent(sele, Click);
        }
    }

    void Click(Transform tr)
    {
        Destroy(gameObject);
        if (callback != null)
        {
            // For a child named sele3, the text after the four-letter prefix parses to 3.
            callback(int.Parse(tr.name.Substring("sele".Length)));
        }
    }
}
