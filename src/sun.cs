using UnityEngine;

public class sun : MonoBehaviour
{
    Quxiantuozhuan qxtz;
    /// <summary>
    /// Never set false here, so every click is forwarded.
    /// </summary>
    bool isgo = true;
    // Start is called before the first frame update
    void Start()
    {
        NewEventInterface.AddOnEvent(transform,DrageClick, "onClick");
        // The parent must carry Quxiantuozhuan.
        qxtz = transform.parent.GetComponent<Quxiantuozhuan>();
    }

    void DrageClick(Transform tr)
    {
        if (isgo)
        {
            qxtz.IsGo();
        }
    }
}
