using UnityEngine;
public class MapDestory : MonoBehaviour {

    /// <summary>
    /// Uses up the "zh1tiao" item every time this object is enabled.
    /// </summary>
    private void OnEnable()
    {
        gameSceneManager.instance.useItem("zh1tiao", true);
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
    }
}
