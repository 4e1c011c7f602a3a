using UnityEngine;
using UnityEngine.EventSystems;

public class SunDrag : baseGuizi,IBeginDragHandler ,IDragHandler,IEndDragHandler
{
    
    public Transform sun;
    
    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The sun snaps to whatever object is under the pointer; over nothing it stays where it is.
        if (eventData.pointerCurrentRaycast.gameObject != null)
        {
            sun.position = eventData.pointerCurrentRaycast.gameObject.transform.position;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerCurrentRaycast.gameObject != null)
        {
            sun.position = eventData.pointerCurrentRaycast.gameObject.transform.position;
        }
    }

    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
