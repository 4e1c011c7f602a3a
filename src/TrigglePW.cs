/*
 * Two balls are pushed by BallRun, which applies force to whichever ball was last clicked. Each
 * frame, a marker is shown while its ball is within 0.8 units of it, and onOpen is called in every
 * frame where both markers are shown. Start records the starting positions and rotations, and Init
 * restores them.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrigglePW : baseGuizi
{
    public Transform ball1;
    public Transform ball2;

    public Transform cl1;
    public Transform cl2;

    private Vector2 pos1;
    private Transform selectBall;

    private bool isinit;

    public Transform gear1 ;
    public Transform gear2 ;
    public Transform h1;
    public Transform h2 ;

    private Vector3 b1ori;
    private Vector3 b2ori;
    private Vector3 h1hold;
    private Vector3 h2hold;

    private Quaternion g1rotOri;
    private Quaternion g2rotOri;

    private float speed = 10f;
    private bool isInvoke = true;
    
    // Start is called before the first frame update
    void Start()
    {
        g1rotOri = gear1.rotation;
        g2rotOri = gear2.rotation;
        
        b1ori = ball1.localPosition;
        b2ori = ball2.localPosition;
        h1hold = h1.localPosition;
        h2hold = h2.localPosition;
        NewEventInterface.AddOnEvent(ball1, Select, "onClick");
        NewEventInterface.AddOnEvent(ball2, Select, "onClick");
        // ball1 starts selected without any colour change.
        selectBall = ball1;

    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Restores the values captured in Start, so it only has effect after Start has run.
    /// </summary>
    public void Init()
    {
        ball1.localPosition = b1ori;
        ball2.localPosition = b2ori;
        h1.localPosition = h1hold;
        h2.localPosition = h2hold;
        gear1.rotation = g1rotOri;
        gear2.rotation = g2rotOri;
        
    }

    void Select(Transform go)
    {
        if (go != selectBall && selectBall != null)
        {
            // The previous ball dims to grey; clicking the ball that is already selected leaves it
            // white.
            selectBall.GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f,1f);
        }
        selectBall = go;
        selectBall.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
    }


    public void BallRun(Vector2 v)
    {
        // Force scales by speed, so v = (1, 0) pushes with a force of 10.
        selectBall.GetComponent<Rigidbody2D>().AddForce(v * speed);
        
        
    }

    void InitFalse()
    {
        isinit = true;      // 第一次执行完毕
    }

    void Complete()
    {
        if (ball1.position.y > 95)
        {
            if (ball2.position.y > 95)
            {
                onOpen();
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Vector2.Distance(cl1.position,ball1.position)<0.8f)
        {
            cl1.gameObject.SetActive(true);
        }
        else
        {
            cl1.gameObject.SetActive(false);
        }
        if (Vector2.Distance(cl2.position,ball2.position)<0.8f)
        {
            cl2.gameObject.SetActive(true);
        }
        else
        {
            cl2.gameObject.SetActive(false);
        }
        if (Vector2.Distance(cl1.position,ball1.position)<0.8f && Vector2.Distance(cl2.position,ball2.position)<0.8f)
        {
            onOpen();
            print("成功");
        }
        
    }
}
