/*
 * Opens once every slider in ss sits within 0.15 of its target in xxans; public XxState takes a
 * slider index, rates that slider and then runs Check.
 */
using UnityEngine;
using UnityEngine.UI;

public class Xinxinyuelianghua : baseGuizi
{
    public float[] xxans;
    public Slider[] ss;
    public bool[] xxstate = new bool[]{true,false,false,false,false,false,false};
    bool isok;
    void OnEnable()
    {
        if(xxstate != null)
        {
            xxstate[0] = true;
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
    public void XxState(int id){
        // E.g. with target 0.5, a value of 0.62 passes (0.12 off) and 0.7 fails.
        if(Mathf.Abs(ss[id].value-xxans[id]) < 0.15f)
        {
            xxstate[id] = true;
        }else{
            xxstate[id] = false;
        }
        Check();
    }
    public void Check()
    {
        if(isok == false)
        {
            for(int i=0;i<xxstate.Length;i++)
            {
                if(xxstate[i] == false)
                {
                    return;
                }
            }
            print("success");
            onOpen();
            // Set after onOpen, so later Check calls do nothing.
            isok = true;
        }
    }
}
