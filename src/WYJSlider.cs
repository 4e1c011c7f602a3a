using UnityEngine;
using DG.Tweening;

/// <summary>
/// Plays a one-shot local path animation on the first enable and opens the cabinet when the path
/// ends.
/// </summary>
public class WYJSlider : baseGuizi
{
    bool flag;
    private void OnEnable()
    {
        Play();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void Play()
    {
        // The flag keeps later enables from replaying the path or calling onOpen again.
        if(!flag)
        {
            
            Vector3[] path = new Vector3[]{
    new Vector3(312f,7f,0),
    
    new Vector3(347,158f,0),
    new Vector3(336,256f,0),
    new Vector3(304f,302f,0),
    
    };

            // The positions are local, and PathMode.Ignore leaves the piece's rotation alone while
            // it moves.
            transform.DOLocalPath(path, 1.5f, PathType.CatmullRom, PathMode.Ignore, 10).OnComplete(()=>{ onOpen(); });

            flag = true;
        }
    }
}
