using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class maojinJiaodai_down : MonoBehaviour {

    public Transform maojin;

    public Transform jiaodai;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Both items drop to -800 and fade out over 1s at the same time.
    /// </summary>
    private void OnEnable()
    {
        maojin.DOLocalMoveY(-800, 1f);
        jiaodai.DOLocalMoveY(-800, 1f);
        maojin.GetComponent<Image>().DOFade(0, 1f);
        jiaodai.GetComponent<Image>().DOFade(0, 1f);
    }
}
