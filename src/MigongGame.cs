/*
 * Runs a timed maze in which four direction buttons set the player's Rigidbody2D velocity and
 * Update counts a 120-second timer down on screen. Start wires every button in Btns to Click,
 * which goes by the button's GameObject name, so a name other than UP, Down, Left or Right does
 * nothing. When the timer reaches zero the op and dead objects are shown once. Success is tested
 * only when a button is pressed, against the player's local x.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;


 public class MigongGame : baseGuizi {
    public Transform player;
    public Transform[] Btns;
    public Transform initPos;
    Rigidbody2D rig;
    public Text time;
    public float timer;
    public GameObject dead;
    public GameObject op;
    bool isOver;

    void OnEnable()
    {
        // Each enable puts the player back at the start and gives a fresh 120 seconds.
        player.localPosition = initPos.localPosition;
        timer = 120;
        isOver = false;
    }

    void Start()
    {
        rig = player.GetComponent<Rigidbody2D>();
        for (int i = 0; i < Btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(Btns[i], Click, "onClick");
        }
        
    }

    void Update()
    {
        if (isOver) return;    
        timer -= Time.deltaTime;
        // The cast truncates, so 119.7 seconds shows as 119.
        time.text = ((int)timer).ToString();
        if(timer<=0)
        {
            timer = 0;
            op.gameObject.SetActive(true);
            dead.gameObject.SetActive(true);
            // Stops the countdown so the fail UI is shown once; the next enable clears the flag.
            isOver = true;
        }
    }

    void Click(Transform tr)
    {
        switch (tr.name)
        {
            case "UP":
                // Velocity is set, not added, so each press replaces the previous direction at 1
                // unit per second; the material's _speed goes to 32 while moving.
                rig.velocity = Vector2.up * 1f;
                player.GetComponent<Image>().material.SetFloat("_speed", 32);
                Check();
                break;
            case "Down":
                rig.velocity = -Vector2.up * 1f;
                player.GetComponent<Image>().material.SetFloat("_speed", 32);
                Check();
                break;
            case "Left":
                rig.velocity = -Vector2.right * 1f;
                player.GetComponent<Image>().material.SetFloat("_speed", 32);
                Check();
                break;
            case "Right":
                rig.velocity = Vector2.right * 1f;
                player.GetComponent<Image>().material.SetFloat("_speed", 32);
                Check();
                break;

            default:
                break;
        }
    }
    /// <summary>
    /// Sets _speed back to 5 and stops the player, undoing what a move press sets.
    /// </summary>
    void Exit(Transform tr)
    {
        player.GetComponent<Image>().material.SetFloat("_speed", 5);
        rig.velocity = Vector2.zero;
    }
    void Check()
    {
        // This runs only in the frame of a press, so the player must already be at x 310 or beyond
        // when a button is pressed; drifting past it without another press does not open.
        if(player.localPosition.x>=310)
        {
            onOpen();
        }
    }
}
