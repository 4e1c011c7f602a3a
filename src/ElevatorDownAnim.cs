/*
 * Whenever the object is enabled, slides its local y to 0 over four seconds.
 */
using UnityEngine;
using DG.Tweening;

public class ElevatorDownAnim : MonoBehaviour {
	
    private void OnEnable()
    {
        transform.DOLocalMoveY(0, 4f);
    }

    private void Start () {
		
	}
	

	private void Update () {
		
	}
}
