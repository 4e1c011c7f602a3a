using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Fades the image to full alpha over 1.5 s each time it is enabled; it must start below 1 to be
/// seen.
/// </summary>
public class S7_S12Anim : MonoBehaviour {
	
    void OnEnable()
    {
        transform.GetComponent<Image>().DOFade(1, 1.5f);
    }
    // Use this for initialization
    void Start () {
       
	}

	// Update is called once per frame
	void Update () {
        
	}
}
