/*
 * On enable, tweens local y to -740 over eight seconds. Update polls for arrival, then disables
 * this component, which stops the polling, and activates game.
 */
using UnityEngine;
using DG.Tweening;

public class ElevatorMoveUP : baseGuizi {

    public GameObject game;
    private void OnEnable()
    {
        MoveUP();
    }

    private void Start() {
		
	}
	

	private void Update () {
        if (transform.localPosition.y == -740)
        {
            GetComponent<ElevatorMoveUP>().enabled = false;
            game.SetActive(true);
        }

    }

    void MoveUP()
    {
        transform.DOLocalMoveY(-740, 8f);
    }
}
