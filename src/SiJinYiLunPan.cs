/*
 * Turns four dials in 45-degree steps, with each dial's step count in zs running 0 to 7 and
 * wrapping back to 0. Each button advances every dial whose digit appears in its name. When all
 * four dials stand at step 2 the puzzle opens. Each enable resets every step to 0 and snaps the
 * dials back at once.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

 public class SiJinYiLunPan : baseGuizi {

    public Transform[] buts;
    public Transform[] zzs;
    public int[] zs;

    // Use this for initialization
    void Awake()
    {
        zs = new int[4];
    }
    void Start () {
        for (int i = 0; i < buts.Length; i++)
        {
            NewEventInterface.AddOnEvent(buts[i], ButClick, "onClick");
        }
	}
    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        zs = new int[4];
        for (int i = 0; i < 4; i++)
        {
            zzs[i].DORotate(new Vector3(0, 0, -45 * zs[i]), 0);
        }
        
    }
    void ButClick(Transform tr)
    {
        for (int i = 0; i < tr.name.Length; i++)
        {
            // A button named "02" advances dials 0 and 2, so names may only hold the digits 0 to
            // 3.
            int n = int.Parse(tr.name[i].ToString());
            if (zs[n] == 7)
            {
                zs[n] = 0;
            }            
            else
            {
                zs[n]++;
            }
            // The angle is -45 times the step, so step 2 is -90 degrees, the pose the check below
            // needs on every dial.
            zzs[n].DORotate(new Vector3(0, 0, -45 * (zs[n])),0.3f);

        }
        for (int i = 0; i < 4; i++)
        {
            if (zs[i] != 2)
            {
                return;
            }
        }
        onOpen();
        print("成功");
    }
}
