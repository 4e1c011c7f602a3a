/*
 * Reacts to a trigger collider whose name contains "ball". It hides g for one second and re-shows
 * it through a delayed InvokeG call. Then, based on this object's own name, it turns one gear by
 * 90 degrees and slides that gear's holder. Other names do nothing beyond the hide.
 */
using UnityEngine;
using DG.Tweening;

public class GearRotate : MonoBehaviour
{
    public Transform Gear1;
    public Transform Gear2;
    public Transform holder1;
    public Transform holder2;
    public GameObject g;

    // Use this for initialization
    void Start()
    {
        Debug.Log("collision");
    }

    void InvokeG()
    {
        g.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Contains("ball"))
        {
            g.SetActive(false);
            // The string must match the method name InvokeG, or the delayed re-show never runs.
            Invoke("InvokeG", 1f);
            switch (gameObject.name)
            {
                case "g2Tri1":
                    // The target is based on the gear's current world z angle, so each hit adds 90
                    // to where it is now, for example 90 becomes 180.
                    Gear2.transform.DORotate(new Vector3(0, 0, Gear2.rotation.eulerAngles.z + 90f), 1f);
                    holder1.DOLocalMoveX(150f, 0.5f);
                    break;
                case "g2Tri2":
                    Gear2.transform.DORotate(new Vector3(0, 0, Gear2.rotation.eulerAngles.z - 90f), 1f);
                    holder1.DOLocalMoveX(107f, 0.5f);
                    break;
                case "g1Tri1":
                    Gear1.transform.DORotate(new Vector3(0, 0, Gear1.rotation.eulerAngles.z + 90f), 1f);
                    holder2.DOLocalMoveY(-233f, 0.5f);
                    break;
                case "g1Tri2":
                    Gear1.transform.DORotate(new Vector3(0, 0, Gear1.rotation.eulerAngles.z - 90f), 1f);

                    holder2.DOLocalMoveY(-190f, 0.5f);
                    break;
                default:
                    break;
            }
        }
    }
}
