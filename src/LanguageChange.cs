using UnityEngine;
using UnityEngine.UI;

public class LanguageChange : MonoBehaviour {

    public int Info_Id;
	// Use this for initialization
	void Start () {
        // Needs a Text on this object; the string is read once at Start.
        GetComponent<Text>().text = otherInfo.getInfo(Info_Id);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
