/*
 * Each time the object is enabled, waits one second, then turns on the red light and shows every
 * tick, sliding each to local x 0 over one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DoorAnim1 : MonoBehaviour {

    public Transform lightRed;

    public Transform[] tick;
	
	private void OnEnable ()
    {
        StartCoroutine(PlayDoorAnim());
    }

    IEnumerator PlayDoorAnim()
    {
        yield return new WaitForSeconds(1f);
        lightRed.gameObject.SetActive(true);
        for (int i = 0; i < tick.Length; i++)
        {
            tick[i].gameObject.SetActive(true);
            tick[i].DOLocalMoveX(0, 1f);
        }
    }

	private void Start () {
		
	}
}
