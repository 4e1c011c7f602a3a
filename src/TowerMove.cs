/*
 * Each time it is enabled, this object moves between local y 616 and -659 over 2.1 s. It activates
 * s28 after a downward move and s24 after an upward one.
 */
using DG.Tweening;
using UnityEngine;

public class TowerMove : MonoBehaviour
{
    

    public GameObject s28;
    public GameObject s24;
    
   
    private void OnEnable()
    {
        Move();
    }

    void Move()
    {
        // Exact float match: any y other than 616 moves up.
        if (transform.localPosition.y == 616)
        {
            transform.DOLocalMoveY(-659,2.1f).OnComplete(() =>
            {
                s28.SetActive(true);
            });
           
        }
        else if(transform.localPosition.y == -659)
        {
            transform.DOLocalMoveY(616,2.1f).OnComplete(() =>
            {
                s24.SetActive(true);
            });
           
        }
        else
        {
            transform.DOLocalMoveY(616,2.1f).OnComplete(() =>
            {
                s24.SetActive(true);
            });
        }
    }
}
