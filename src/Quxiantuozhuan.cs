/*
 * Moves the child named sun along a three-point Catmull-Rom curve in local space over 1.5 seconds
 * when IsGo is called, then calls onOpen as the tween completes; Start must find sun first.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

 public class Quxiantuozhuan : baseGuizi {
    private Transform suntra;
    // Use this for initialization
    void Start () {
        suntra = this.transform.Find("sun");
	}

        public void IsGo()
        {
            Vector3[] vc3 = new Vector3[3] {
                new Vector3(-337f,-10f,0),
                new Vector3(-63f,52f,0),
                new Vector3(222f,-8f,0)
                    };
            suntra.DOLocalPath(vc3, 1.5f, PathType.CatmullRom, PathMode.Ignore).OnComplete(onOpen);
        }
	
}
