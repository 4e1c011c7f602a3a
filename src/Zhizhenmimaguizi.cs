/*
 * Drives a four-digit pointer-dial lock. L and R set the direction, and each of four step buttons
 * moves the dial value v by 1–4 with wraparound inside 1–9. Each step writes v into the current
 * slot of zhi and its Text, rotates pointer zz and moves the slot marker. Awake stores the
 * starting zhi, and OnInit restores it with direction, value and slot on every enable. After each
 * step Check compares zhi with ans and calls onOpen on a full match.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Zhizhenmimaguizi : baseGuizi
{
    /// <summary>
    /// True after L, where steps subtract; false after R or reset, where steps add.
    /// </summary>
    bool state;
    /// <summary>
    /// Current dial value, kept within 1–9; the pointer angle and every written digit come from it.
    /// </summary>
    int v =1;
    public Transform[] numbuts;
    public Transform[] statebuts;
    public Transform[] statetras;
    public Transform[] numtextindexs;
    public Text[] ts;
    /// <summary>
    /// Slot being written, 0–3; it stops at 3, so later steps keep overwriting the last digit.
    /// </summary>
    int tsindex;
    public Transform zz;
    public int[] zhi;
    public int[] ans;
    int[] izhi;
    int[] ians;
    private void Awake()
    {
        // Cloned so that writes into zhi during play leave the values OnInit restores unchanged;
        // ans is only read here, so it is held by reference.
        izhi = zhi == null ? null : (int[])zhi.Clone();
        ians = ans;
    }
    // Start is called before the first frame update
    void Start()
    {
        NewEventInterface.AddOnEvent(statebuts[0],StateClick,"onClick");
        NewEventInterface.AddOnEvent(statebuts[1],StateClick,"onClick");

        NewEventInterface.AddOnEvent(numbuts[0],ZZClick,"onClick");
        NewEventInterface.AddOnEvent(numbuts[1],ZZClick,"onClick");
        NewEventInterface.AddOnEvent(numbuts[2],ZZClick,"onClick");
        NewEventInterface.AddOnEvent(numbuts[3],ZZClick,"onClick");
    }

    private void OnEnable()
    {
        OnInit();
    }
    void OnInit(){
        state = false;
        v = 1;
        tsindex = 0;
        // Cloned again so the stored copy survives for the next reset.
        zhi = izhi == null ? null : (int[])izhi.Clone();
        ans = ians;
        statetras[0].gameObject.SetActive(false);
        statetras[1].gameObject.SetActive(true);
        numtextindexs[0].gameObject.SetActive(true);
        numtextindexs[1].gameObject.SetActive(false);
        numtextindexs[2].gameObject.SetActive(false);
        numtextindexs[3].gameObject.SetActive(false);
        for(int i=0;i<ts.Length;i++)
        {
            // Every label shows 1, matching the reset value v = 1.
            ts[i].text = 1.ToString();
        }
        // Zero duration sets the pointer to 0° at once.
        zz.DORotate(new Vector3(0,0,0),0);
    }
    void StateClick(Transform tr)
    {
        if(tr.name == "L")
        {
            state = true;
            // Both direction markers are hidden first, then only the chosen one is shown.
            statetras[0].gameObject.SetActive(false);
            statetras[1].gameObject.SetActive(false);
            statetras[0].gameObject.SetActive(true);
        }
        else if(tr.name == "R")
        {
            state = false;
            statetras[0].gameObject.SetActive(false);
            statetras[1].gameObject.SetActive(false);
            statetras[1].gameObject.SetActive(true);
        }
        
    }
    void ZZClick(Transform tr)
    {
        print(233);
        if(tsindex < 4)
        {
            // All four step buttons follow the same pattern with steps 1, 2, 3 and 4.
            if(tr.name == "num1")
            {
                if(state == true)
                {
                    v --;
                    // Subtracting wraps by adding 9: v = 2 with step 3 gives −1, then 8.
                    if(v<1){
                        v += 9;
                    }else if(v > 9)
                    {
                        v -= 9;
                    }
                }
                else{
                    int i = v;
                    v ++;
                    if(v<1){
                        v = Mathf.Abs(v)+i;
                    }else if(v > 9)
                    {
                        // Adding wraps by subtracting 9: v = 8 with step 4 gives 12, then 3.
                        v -= 9;
                    }
                }
                // The new value fills the current slot, then the slot advances unless it is
                // already the last.
                zhi[tsindex] = v;
                ts[tsindex].text = v.ToString();
                if(tsindex < 3)
                {
                    tsindex ++;
                }

            }
            else if(tr.name == "num2")
            {
                if(state == true)
                {
                    v -= 2;
                    if(v<1){
                        v+=9;
                    }
                    else if(v > 9)
                    {
                        v -= 9;
                    }
                }
                else{
                    int i = v;
                    v += 2;
                    if(v<1){
                        v = Mathf.Abs(v)+i;
                    }else if(v > 9)
                    {
                        v -= 9;
                    }
                }
                zhi[tsindex] = v;
                ts[tsindex].text = v.ToString();
                if(tsindex < 3)
                {
                    tsindex ++;
                }

            }
            else if(tr.name == "num3")
            {
                if(state == true)
                {
                    v -= 3;
                    if(v<1){
                        v+=9;
                    }else if(v > 9)
                    {
                        v -= 9;
                    }
                }
                else{
                    int i = v;
                    v += 3;
                    if(v<1){
                        v = Mathf.Abs(v)+i;
                    }else if(v > 9)
                    {
                        v -= 9;
                    }
                }
                zhi[tsindex] = v;
                ts[tsindex].text = v.ToString();
                if(tsindex < 3)
                {
                    tsindex ++;
                }

            }
            else if(tr.name == "num4")
            {
                if(state == true)
                {
                    v -= 4;
                    if(v<1){
                        v+=9;
                    }else if(v > 9)
                    {
                        v -= 9;
                    }
                }
                else{
                    int i = v;
                    v += 4;
                    if(v<1){
                        v = Mathf.Abs(v)+i;
                    }else if(v > 9)
                    {
                        v -= 9;
                    }
                }
                zhi[tsindex] = v;
                ts[tsindex].text = v.ToString();
                if(tsindex < 3)
                {
                    tsindex ++;
                }

            }
            // These run after every click while tsindex is below 4, whichever button was pressed.
            ZZAni();
            NumStates();
            Check();
        }
    }
    void Check()
    {
        // Only the first ans.Length slots are compared, so zhi must be at least that long.
        for(int i=0;i<ans.Length;i++)
        {
            if(zhi[i] != ans[i])
            {
                return;
            }
        }
        onOpen();
        print("成功");
    }
    void ZZAni()
    {
        // Nine positions 40° apart: v = 1 gives 0°, v = 4 gives −120°, v = 9 gives −320°.
        zz.DORotate(new Vector3(0,0,(-40)*(v-1)),0.5f);
    }
    void NumStates()
    {
        numtextindexs[0].gameObject.SetActive(false);
        numtextindexs[1].gameObject.SetActive(false);
        numtextindexs[2].gameObject.SetActive(false);
        numtextindexs[3].gameObject.SetActive(false);
        // Only the marker for the slot now being written stays visible.
        numtextindexs[tsindex].gameObject.SetActive(true);
    }
}
