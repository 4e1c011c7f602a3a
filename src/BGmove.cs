/*
 * Scrolls a background sideways with left and right buttons, resets it to x -20 each time it is
 * enabled, and calls onOpen on every click.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BGmove : baseGuizi
{
    public Transform Lbtn;
    public Transform Rbtn;
    public Transform bg;

    void OnEnable()
    {
        bg.localPosition = new Vector3(-20f,0,0);
    }

    // Use this for initialization
    void Start () {
        NewEventInterface.AddOnEvent(Lbtn, Click);
        NewEventInterface.AddOnEvent(Rbtn, Click);
    }

    void Click(Transform go)
    {
        float x = bg.localPosition.x;
        if (go == Lbtn)
        {
            // From -20 the reachable stops are -420 and 380, eight steps each way; a step that
            // would reach -470 or 390 is skipped.
            if (x - 50 > -470)
            {
                bg.DOLocalMoveX(x - 50, 0.5f);
            }
        }
        else if (go == Rbtn)
        {
            if (x + 50 < 390)
            {
                bg.DOLocalMoveX(x + 50, 0.5f);
            }
        }

        onOpen();
    }

    // Update is called once per frame
    void Update () {

    }
}
