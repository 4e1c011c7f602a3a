/*
 * Runs a sliding puzzle where one selected circle moves one grid step per direction button,
 * blocked by walls, other circles and fixed bounds. Clicking a circle selects it and moves the
 * highlight, its first child, onto it. Reset, also run on every enable, puts the circles back at
 * defaultPos and selects circle[0]. After every button press Check lights one lamp per circle
 * within 45 units of its endPos and opens once all four are lit.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;


 public class MoveCircle : baseGuizi {

    public Transform[] btn;
    public Transform[] circle;
    public Transform[] walls;
    public Vector3[] defaultPos;
    public Vector3[] endPos;
    Transform curOP;
    public GameObject[] lights;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < btn.Length; i++)
        {
            NewEventInterface.AddOnEvent(btn[i], Buts, "onClick");
        }
        for (int i = 0; i < circle.Length; i++)
        {
            NewEventInterface.AddOnEvent(circle[i], SetCur, "onClick");
        }
    }
    void OnEnable()
    {
        Reset();
    }
    void SetCur(Transform go)
    {
        // curOP is always set by Reset from OnEnable before any click, so there is an old
        // highlight to turn off.
        curOP.GetChild(0).gameObject.SetActive(false);
        curOP = go;
        curOP.GetChild(0).gameObject.SetActive(true);
    }

    void Buts(Transform go)
    {
        Debug.Log(go.name);
        switch (go.name)
        {
            case "Up":
                // Vertical steps are 53.2 and horizontal steps 53.3; from y 150 a step up gives
                // 203.2, which fails the y < 200 bound, so the circle stays.
                Vector2 v = new Vector2(curOP.localPosition.x, curOP.localPosition.y + 53.2f);
                if (v.y < 200 && isYiDongOk(v))
                {
                    curOP.localPosition = v;
                }
                break;
            case "Down":
                Vector2 v1 = new Vector2(curOP.localPosition.x, curOP.localPosition.y - 53.2f);
                if (v1.y > -200 && isYiDongOk(v1))
                {
                    curOP.localPosition = v1;
                }
                break;
            case "Right":
                Vector2 v2 = new Vector2(curOP.localPosition.x + 53.3f, curOP.localPosition.y);
                if (v2.x < 260 && isYiDongOk(v2))
                {
                    curOP.localPosition = v2;
                }
                break;
            case "Left":
                Vector2 v3 = new Vector2(curOP.localPosition.x - 53.3f, curOP.localPosition.y);
                if (v3.x > -300 && isYiDongOk(v3))
                {
                    curOP.localPosition = v3;
                }
                break;
            case "Reset":
                Reset();
                break;
            default:
                break;
        }
        Check();
    }
    /// <summary>
    /// A target is refused when it lies within 45 units of any wall or any other circle; the
    /// selected circle is skipped so its own spot never blocks it. Because steps are about 53
    /// units, a wall or circle on the target cell blocks the move.
    /// </summary>
    bool isYiDongOk(Vector2 v)
    {
        bool canMove = true;
        foreach (var item in walls)
        {
            if (Vector2.Distance(item.localPosition, v) < 45f)
            {
                canMove = false;
            }
        }
        foreach (var item in circle)
        {
            if (item == curOP) continue;
            if (Vector2.Distance(item.localPosition, v) < 45f)
            {
                canMove = false;
            }
        }
        return canMove;
    }
    void Check()
    {
        bool isok = true;
        // Only the first four circles are scored, so circle, endPos and lights each need at least
        // four entries.
        for (int i = 0; i < 4; i++)
        {
            if (Vector2.Distance(circle[i].localPosition, endPos[i]) < 45f)
            {
                lights[i].gameObject.SetActive(true);
            }
            else
            {
                lights[i].gameObject.SetActive(false);
                isok = false;
            }
        }
        
        if (!isok)
        {
            return;
        }
        onOpen();
        print("成功");
    }
    void Reset()
    {
        // defaultPos sets the loop length, so a circle beyond its length keeps its current
        // position.
        for (int i = 0; i < defaultPos.Length; i++)
        {
            circle[i].localPosition = defaultPos[i];
        }
        // On the first enable curOP is still null, so only later resets have an old highlight to
        // clear.
        if (curOP != null)
        {
            curOP.GetChild(0).gameObject.SetActive(false);
        }
        curOP = circle[0];
        curOP.GetChild(0).gameObject.SetActive(true);
    }


}
