/*
 * On enable, reads an integer preference keyed by this object's name. If it is missing or 0, the
 * image turns black, stops receiving raycasts and hides its first child. Any other value leaves
 * the object unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class managerCJ : MonoBehaviour {

    string cjName = string.Empty;

	private void OnEnable () {
        cjName = transform.name;
        int a = PlayerPrefs.GetInt(cjName, 0);
        if(a == 0)
        {
            transform.GetComponent<Image>().raycastTarget = false;
            transform.GetComponent<Image>().color = Color.black;
            transform.GetChild(0).gameObject.SetActive(false);
        }
	}

    private void Update()
    {
        
    }
}
