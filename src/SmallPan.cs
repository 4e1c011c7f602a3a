/*
 * Rotates a UI piece by pointer drag. The pointer callbacks set isOn and isDown, and while both
 * are set, Update turns the object about z by the change in the pointer's angle around an anchor
 * point. Releasing the pointer calls Check on the parent's yaoshizhuanpan component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SmallPan : MonoBehaviour , IPointerEnterHandler , IPointerExitHandler ,IPointerDownHandler, IPointerUpHandler 
{
    public bool isOn = false;
    public bool isDown = false;
    //触摸模块

    private Vector2 _anchor;   //圆心坐标
    private Vector2 _lastPoint;  //最后一次触摸坐标

    private bool _judge;

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isOn = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isOn = false;

    }

    public void OnPointerUp(PointerEventData eventData)
    {

        isDown = false;
        transform.parent.GetComponent<yaoshizhuanpan>().Check();
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isOn && isDown)
        {
            if (Input.GetMouseButtonUp(0))
            {
                _judge = false;
            }
            // Tracking starts only in a frame where the mouse button goes down while both flags
            // are set.
            if (Input.GetMouseButtonDown(0))
            {
                _lastPoint = Input.mousePosition;
                // The anchor sits 50 pixels below the press point, so the first point lies
                // straight above it.
                _anchor = _lastPoint - new Vector2(0, 50); ;
                _judge = true;
            }
            if (_judge)
            {
                float smallZ = TouchJudge(Input.mousePosition, ref _lastPoint, _anchor);
                Debug.Log(TouchJudge(Input.mousePosition, ref _lastPoint, _anchor));
                transform.Rotate(new Vector3(0, 0, -smallZ));
            }
        }
    }

    /// <summary>
    /// 纵轴角度一致做特殊化处理
    /// </summary>
    /// <param name="current">当前触摸坐标</param>
    /// <param name="last">上次触摸坐标</param>
    /// <param name="anchor">圆心</param>
    /// <returns></returns>
    float TouchJudge(Vector2 current, ref Vector2 last, Vector2 anchor)
    {
        Vector2 a = (last - anchor).normalized;
        Vector2 b = (current - anchor).normalized;
        float angleA = Vector2.Dot(Vector2.right, a);
        float angleB = Vector2.Dot(Vector2.right, b);
        // Acos of the dot with the x axis gives 0 to 180 degrees. The sign comes from the side of
        // the anchor: points below are positive and points above are negative. Example: a point
        // straight above the anchor gives -90.
        float tempAngleA = last.y < anchor.y ? Mathf.Acos(angleA) * Mathf.Rad2Deg : -Mathf.Acos(angleA) * Mathf.Rad2Deg;
        float tempAngleB = current.y < anchor.y ? Mathf.Acos(angleB) * Mathf.Rad2Deg : -Mathf.Acos(angleB) * Mathf.Rad2Deg;
        // last advances to current, so each call returns only the change since the previous call.
        last = current;
        return tempAngleB - tempAngleA;
    }
}
