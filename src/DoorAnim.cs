/*
 * Each time the object is enabled, fades out the red light and turns on every light. After one
 * second it slides the two doors vertically, and 1.5 seconds later it shows dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DoorAnim : MonoBehaviour {

    public Transform[] lights;

    public Transform lightRed;

    public Transform door1;

    public Transform door2;

    public Transform dead;

	
	private void OnEnable ()
    {
        StartCoroutine(PlayDoorAnim());
    }

    IEnumerator PlayDoorAnim()
    {
        lightRed.GetComponent<Image>().DOFade(0f, 1f);
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(1f);
        door1.DOLocalMoveY(338f, 1f);
        door2.DOLocalMoveY(-134f, 1f);
        // The 1.5 s wait is longer than the 1 s door tweens, so the doors stop moving before dead
        // appears.
        yield return new WaitForSeconds(1.5f);
        dead.gameObject.SetActive(true);
    }

	private void Start () {
		
	}
}
