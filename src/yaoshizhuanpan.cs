/*
 * Child p is turned to 90° on every enable; Check calls onOpen once it is back within 2° of 0°.
 */
using UnityEngine;

public class yaoshizhuanpan : baseGuizi
{
    Transform p;
    private void Awake()
    {
        p = transform.Find("p");
    }
    void OnEnable()
    {
        Init();
    }
    void Init()
    {
        p.rotation = Quaternion.Euler(new Vector3(0,0,90));
    }
    public void Check()
    {
        float pf = p.transform.rotation.eulerAngles.z;
        print(pf);
        // eulerAngles.z lies in 0–360, so both 359 and 1 pass.
        if(Mathf.Abs(pf-360)<2 || Mathf.Abs(pf)<2)
        {
            print("成功");
            onOpen();
        }
    }
}
