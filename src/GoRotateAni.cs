/*
 * Rotates the object by vec times speed every frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class GoRotateAni : MonoBehaviour {

    public Vector3 vec;

    public float speed;

	private void Update ()
    {
        transform.Rotate(vec*speed);
	}
}
