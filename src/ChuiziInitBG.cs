using UnityEngine;
using UnityEngine.UI;

public class ChuiziInitBG : MonoBehaviour
{
    public Transform bg;

    void OnEnable()
    {
        // Same x = -20 start as BGmove, reset on every enable.
        bg.localPosition = new Vector3(-20f, 0, 0);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
