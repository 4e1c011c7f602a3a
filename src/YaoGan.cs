/*
 * Acts as a virtual joystick knob: while pressed it follows the pointer in world space, snaps back
 * to its parent's centre when dragged past 1.8 units or released, and hands the normalized offset
 * to tp.BallRun each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class YaoGan : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerDownHandler,IPointerUpHandler
{
    bool isupdate;
    public void OnPointerDown(PointerEventData eventData)
    {
        isupdate = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isupdate = false;
        transform.localPosition = Vector3.zero;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isupdate = false;
        transform.localPosition = Vector3.zero;
    }

    public TrigglePW tp;
    // Update is called once per frame
    void Update()
    {
        if(isupdate == true)
        {
            // Assigning the result to a Vector2 drops z, so the knob is placed at z = 0.
            Vector2 v = Camera.main.ScreenToWorldPoint( Input.mousePosition );
            transform.position = v;
            if(Vector2.Distance(transform.position,transform.parent.position)>1.8f)
            {
                transform.localPosition = Vector3.zero;
                 
            }
            Vector2 vpos =transform.position- transform.parent.position; 
            tp.BallRun(vpos.normalized); 
            print(vpos);
            
        }
    }
}
