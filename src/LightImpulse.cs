using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LightImpulse : MonoBehaviour {

    bool flag;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The flag makes the 2s fade to half alpha start only once, on the first frame.
		if(!flag)
        {
            transform.GetComponent<Image>().DOFade(0.5f, 2f);
            flag = true;
        }

    }
}
