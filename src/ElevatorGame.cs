/*
 * Timed dot-clicking round. On enable, every dot drifts to a random spot for 6 s, and clicking a
 * dot hides it. After 7.5 s each dot's first child appears and shrinks to 0.2 scale over 4 s. When
 * those 4 s end, CheckClick shows dead if any dot is still active. Otherwise it slides bg down and
 * calls onOpen 5 s later if bg has arrived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ElevatorGame : baseGuizi
{
    public GameObject bg;

    public Transform[] Dot;

    private float timer;
    public GameObject dead;
    private bool LastDone;
    public GameObject op;
    private bool allDone = true;

    private void OnEnable()
    {
        for (int i = 0; i < Dot.Length; i++)
        {
            // Integer Random.Range excludes its upper bound, so targets fall in x -600..109 and y
            // -250..182; b is used as x and a as y.
            int a = Random.Range(-250, 183);
            int b = Random.Range(-600, 110);
            Dot[i].DOLocalMove(new Vector3(b, a, 0), 6);
        }
        StartCoroutine(Begin());
    }

    IEnumerator Begin()
    {
        for (int i = 0; i < Dot.Length; i++)
        {
            NewEventInterface.AddOnEvent(Dot[i], Click);
        }
        yield return new WaitForSeconds(7.5f);
        for (int i = 0; i < Dot.Length; i++)
        {
            Dot[i].GetChild(0).gameObject.SetActive(true);
            Dot[i].GetChild(0).DOScale(0.2f, 4f);
        }
        StartCoroutine(CloseClick());
    }

    IEnumerator CloseClick()
    {
        yield return new WaitForSeconds(4f);
        for (int i = 0; i < Dot.Length; i++)
        {
            NewEventInterface.AddOnEvent(Dot[i], Click2);
        }
        CheckClick();
    }
    private void CheckClick()
    {
        for (int i = 0; i < Dot.Length; i++)
        {
            // A dot still active was never clicked, and that fails the round; allDone starts true
            // and is only ever cleared here.
            if (Dot[i].gameObject.activeSelf)
            {
                allDone = false;
            }
            Debug.Log(Dot[i].name + Dot[i].gameObject.activeSelf);
        }
        if (allDone)
        {
            bg.transform.DOLocalMoveY(-2400f, 5);
            StartCoroutine(Check());
            Debug.Log("eascape");
        }
        else
        {
            dead.SetActive(true);
            Debug.Log("dead");
        }
    }
    IEnumerator Check()
    {
        yield return new WaitForSeconds(5f);
        // The 5 s wait matches the 5 s bg tween, so this exact float comparison depends on the
        // tween landing exactly on -2400.
        if (bg.transform.localPosition.y == -2400f)
        {
            onOpen();
        }
    }
    void Click(Transform tr)
    {
        tr.gameObject.SetActive(false);

    }
    void Click2(Transform tr)
    {

    }

    void Start()
    {

    }

    private void Update()
    {

    }
}
