/*
 * Drives an achievement panel in which each tile in achieve is clickable and slides its masked
 * icon between two heights, while the close button destroys the whole panel. OnEnable wires the
 * close button found under the root child, and Start wires the tiles. InitEvent reads a
 * comma-separated list of names from PlayerPrefs and locks or unlocks the tiles with matching
 * names.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Achievement : MonoBehaviour {
    public Transform[] achieve;

    Transform root;
    Transform closeBtn;

    void OnEnable()
    {
        root = transform.Find("root");
        closeBtn = root.Find("close");
        Debug.Log(closeBtn.name);
        NewEventInterface.AddOnEvent(closeBtn, Close);
    }

    void Start () {
        for (int i = 0; i < achieve.Length; i++)
        {
            NewEventInterface.AddOnEvent(achieve[i], Click);
        }
    }

    void Click(Transform go)
    {
        // The icon is the first child of the tile's "mask" child. At y 0 a click tweens it to 50
        // over 0.3 s; at any other y, including partway through a tween, it tweens back to 0.
        Transform showIcon = go.Find("mask").GetChild(0);
        if (showIcon.localPosition.y != 0)
        {
            showIcon.DOLocalMoveY(0, 0.3f);
        }
        else {
            showIcon.DOLocalMoveY(50, 0.3f);
        }
    }
    public void Close(Transform tr)
    {
        Destroy(gameObject);
    }

    void InitEvent ()
    {
        string info = PlayerPrefs.GetString("allEvent");
        string[] strs = info.Split(',');
        for (int i = 0; i < strs.Length; i++)
        {
            int jiandaoshou = PlayerPrefs.GetInt("jiandaoshou",0);
            Debug.Log("jiandaoshou" + jiandaoshou);
            if (jiandaoshou == 1)
            {
                Unlock(strs[i]);
            }
            else
            {
                Lock(strs[i]);
            }
        }
    }

    void Unlock(string str)
    {
        for (int i = 0; i < achieve.Length; i++)
        {
            if (achieve[i].name == str)
            {
                Debug.Log(achieve[i].name + ": unlock");
            }
        }
    }

    void Lock(string str)
    {
        for (int i = 0; i < achieve.Length; i++)
        {
            if (achieve[i].name==str)
            {
                // Turning off raycastTarget stops this Image from catching UI pointer hits, and
                // the black tint plus the hidden first child mark the tile as locked.
                achieve[i].GetComponent<Image>().raycastTarget = false;
                achieve[i].GetComponent<Image>().color = Color.black;
                achieve[i].GetChild(0).gameObject.SetActive(false); 
                Debug.Log(achieve[i].name + ": lock");
            }
        }
    }

}
