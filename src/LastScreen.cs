/*
 * On start, shows each ex entry in turn at 0.6 s intervals. After another 0.6 s, it shrinks all of
 * them to zero scale over one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LastScreen : MonoBehaviour {

    public Transform[] ex;
    // Use this for initialization
    void Start () {
        StartCoroutine(ShowImage());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    IEnumerator ShowImage()
    {
        for (int i = 0; i < ex.Length; i++)
        {
            yield return new WaitForSeconds(0.6f);
            ex[i].gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.6f);
        for (int i = 0; i < ex.Length; i++)
        {
            ex[i].DOScale(0, 1f);
        }

    }
}
