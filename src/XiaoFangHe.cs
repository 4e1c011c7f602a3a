/*
 * Runs a five-pair line-matching puzzle. The first click picks a start button named 1l–5l, and the
 * second click on a one-character button draws an animated elbow line from that start's row to the
 * clicked end's row; a correct pair also turns both buttons to colour sc. ButClick turns names
 * into rows with GetEndInt and passes them to LineAni, which tweens one of five tip positions.
 * When each tween completes, the matching Line1–Line5 adds a corner vertex and starts the next
 * leg, while FixedUpdate copies each moving tip into its line's last vertex. Check hides dt and
 * schedules onOpen once all five pairs are solved.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class XiaoFangHe : baseGuizi
{

    /// <summary>
    /// ButClick and GetEndInt branch on these names, so start buttons must be named 1l–5l and end
    /// buttons the single characters 1–5.
    /// </summary>
    public Transform[] buts;
    public Transform dt;
    /// <summary>
    /// Solved flag per pair, indexed by the start name's digit minus one; Check needs all five set.
    /// </summary>
    bool[] bvs;
    bool[] lvs;
    /// <summary>
    /// Start button waiting for its end click; null while nothing is picked.
    /// </summary>
    Transform selectTr;
    public Color sc;
    public Color hc;
    private void Start()
    {
        // Handlers are added here because Start runs once, while OnEnable and Init can run many
        // times.
        for(int i=0;i<buts.Length;i++){
            NewEventInterface.AddOnEvent(buts[i].transform,ButClick,"onClick");
        }
        // On first activation OnEnable runs before Start, so this replaces Init's array with
        // another all-false one.
        bvs = new bool[5];
        lvs = new bool[5];
         
    }
    void OnEnable()
    {
        Init();

    }
    void Init()
    {
        // Every pair becomes unsolved again each time the object is enabled.
        bvs = new bool[5];
        // A pick still pending when the object was disabled keeps its reference and is shown
        // again.
        if (selectTr != null)
        {
            selectTr.gameObject.SetActive(true);
        }
        for(int i=0;i<buts.Length;i++)
        {
            buts[i].GetComponent<Image>().color = hc;
        }
    }
    void ButClick(Transform tr)
    {
        // First click: only a start button whose pair is still unsolved is accepted; any other
        // name leaves nothing picked.
        if(selectTr == null)
        {
            if(tr.name == "1l")
            {
                if(bvs[0] == false)
                {
                    selectTr = tr;
                }
            }
            else if(tr.name == "2l")
            {
                if(bvs[1] == false)
                {
                    selectTr = tr;
                }
            }
            else if(tr.name == "3l")
            {
                if(bvs[2] == false)
                {
                    selectTr = tr;
                }
            }
            else if(tr.name == "4l")
            {
                if(bvs[3] == false)
                {
                    selectTr = tr;
                }
            }
            else if(tr.name == "5l")
            {
                if(bvs[4] == false)
                {
                    selectTr = tr;
                }
            }
        }
        else
        {
            // Second click: only one-character names count as ends, so clicking another start
            // button keeps the current pick.
            if(tr.name.Length == 1)
            {
                // A line is drawn for right and wrong ends alike, e.g. start 1l (row 0) to end 1
                // (row 4) calls LineAni(0, 4, 0).
                LineAni(GetEndInt(selectTr.name),GetEndInt(tr.name),GetEndInt(selectTr.name));
                // The pair matches when the end name equals the start name's first character, e.g.
                // 3 for 3l.
                if(tr.name == selectTr.name[0].ToString())
                {
                    selectTr.GetComponent<Image>().color = sc;
                    tr.GetComponent<Image>().color = sc;
                    selectTr = null;
                    bvs[int.Parse(tr.name)-1] = true;
                }
                
                // The pick is also cleared on a miss, so after a wrong end the start must be
                // chosen again.
                selectTr = null;
                Check();
            }
        }
    }
    /// <summary>
    /// Starts map in digit order (1l→0 … 5l→4) while ends are shuffled (3→0, 4→1, 2→2, 5→3, 1→4);
    /// any other name yields 0.
    /// </summary>
    int GetEndInt(string n)
    {
        int index = 0;
        if(n == "3" || n == "1l"){
            index = 0;
        } 
        else if(n == "4" || n == "2l")
        {
            index = 1;
        } 
        else if(n == "2" || n == "3l")
        {
            index = 2;
        }
        else if(n == "5" || n == "4l")
        {
            index = 3;
        }
        else if(n == "1" || n == "5l")
        {
            index = 4;
        }
        print(index);
        return index;
    }
    void Check()
    {
        for(int i=0;i<bvs.Length;i++)
        {
            if(bvs[i] == false)
            {
                return;
            }
        }
        dt.gameObject.SetActive(false);
        // Invoke looks up onOpen by name and calls it after 0.5 s.
        Invoke("onOpen",0.5f);
        print("成功");
    }

    public Transform[] dian1s;
    public Transform[] dian2s;
    public LineRenderer[] lines;
    /// <summary>
    /// Not assigned in this class; entries 0–4 are read as start points and 5–9 as end points (end
    /// row plus five), so at least ten are needed.
    /// </summary>
    [HideInInspector]
    public Vector2[] lds;
    /// <summary>
    /// Resets line startid to two vertices at its start point and stores endid for the later legs.
    /// It then tweens the tip 0.1 s sideways to x = 10 × (index + 1) at the start's height. The
    /// only caller passes equal startid and index, which keeps the lN fields picked by index
    /// matched to lines[startid].
    /// </summary>
    void LineAni(int startid,int endid,int index)
    {
        lines[startid].positionCount = 2;
        if(index == 0)
        {
            lines[startid].SetPosition(0,lds[startid]);
            lines[startid].SetPosition(1,lds[startid]);
            if(startid == 0){
                l1end = endid;
            }else if(startid == 1)
            {
                l2end = endid;
            }else if(startid == 2)
            {
                l3end = endid;
            }else if(startid == 3)
            {
                l4end = endid;
            }else if(startid == 4)
            {
                l5end = endid;
            }

            l1pos = lds[startid];
            DOTween.To(()=>l1pos, x=> l1pos = x, new Vector2(10f,lds[0].y), 0.1f).OnComplete(Line1);
            l1b = true;
        }else if(index == 1)
        {
            lines[startid].SetPosition(0,lds[startid]);
            lines[startid].SetPosition(1,lds[startid]);
            if(startid == 0){
                l1end = endid;
            }else if(startid == 1)
            {
                l2end = endid;
            }else if(startid == 2)
            {
                l3end = endid;
            }else if(startid == 3)
            {
                l4end = endid;
            }else if(startid == 4)
            {
                l5end = endid;
            }
            l2pos = lds[startid];
            DOTween.To(()=>l2pos, x=> l2pos = x, new Vector2(20f,lds[1].y), 0.1f).OnComplete(Line2);
            l2b = true;
        }else if(index == 2)
        {
            lines[startid].SetPosition(0,lds[startid]);
            lines[startid].SetPosition(1,lds[startid]);
            if(startid == 0){
                l1end = endid;
            }else if(startid == 1)
            {
                l2end = endid;
            }else if(startid == 2)
            {
                l3end = endid;
            }else if(startid == 3)
            {
                l4end = endid;
            }else if(startid == 4)
            {
                l5end = endid;
            }
            l3pos = lds[startid];
            DOTween.To(()=>l3pos, x=> l3pos = x, new Vector2(30f,lds[2].y), 0.1f).OnComplete(Line3);
            l3b = true;
        }else if(index == 3)
        {
            lines[startid].SetPosition(0,lds[startid]);
            lines[startid].SetPosition(1,lds[startid]);
            if(startid == 0){
                l1end = endid;
            }else if(startid == 1)
            {
                l2end = endid;
            }else if(startid == 2)
            {
                l3end = endid;
            }else if(startid == 3)
            {
                l4end = endid;
            }else if(startid == 4)
            {
                l5end = endid;
            }
            l4pos = lds[startid];
            DOTween.To(()=>l4pos, x=> l4pos = x, new Vector2(40f,lds[3].y), 0.1f).OnComplete(Line4);
            l4b = true;
        }else if(index == 4)
        {
            lines[startid].SetPosition(0,lds[startid]);
            lines[startid].SetPosition(1,lds[startid]);
            if(startid == 0){
                l1end = endid;
            }else if(startid == 1)
            {
                l2end = endid;
            }else if(startid == 2)
            {
                l3end = endid;
            }else if(startid == 3)
            {
                l4end = endid;
            }else if(startid == 4)
            {
                l5end = endid;
            }
             l5pos = lds[startid];
            DOTween.To(()=>l5pos, x=> l5pos = x, new Vector2(50f,lds[4].y), 0.1f).OnComplete(Line5);
             l5b = true;
        }
    }
    /// <summary>
    /// Animated tip of each line, written by DOTween and copied into the line in FixedUpdate.
    /// </summary>
    private Vector2 l1pos;
    private Vector2 l2pos;
    private Vector2 l3pos;
    private Vector2 l4pos;
    private Vector2 l5pos;

    /// <summary>
    /// True while a line is animating; cleared when its last leg finishes.
    /// </summary>
    private bool l1b;
    private bool l2b;
    private bool l3b;
    private bool l4b;
    private bool l5b;

    /// <summary>
    /// Target row per line; its end point is lds[row + 5].
    /// </summary>
    private int l1end;
    private int l2end;
    private int l3end;
    private int l4end;
    private int l5end;
    /// <summary>
    /// SetPosition with a Vector2 gives the vertex z = 0.
    /// </summary>
    void FixedUpdate()
    {
        if(l1b == true)
        {
            lines[0].SetPosition(lines[0].positionCount-1,l1pos);
        }
        if(l2b == true)
        {
            lines[1].SetPosition(lines[1].positionCount-1,l2pos);
        }
        if(l3b == true)
        {
            lines[2].SetPosition(lines[2].positionCount-1,l3pos);
        }
        if(l4b == true)
        {
            lines[3].SetPosition(lines[3].positionCount-1,l4pos);
        }
        if(l5b == true)
        {
            lines[4].SetPosition(lines[4].positionCount-1,l5pos);
        }
    }

    /// <summary>
    /// Vertex count picks the leg. At two vertices it fixes the corner at x = 10, tweens vertically
    /// to the end row's height over 0.2 s and calls itself again. At three it fixes that corner,
    /// tweens across to the end point and then stops following. Line2–Line5 repeat this at x = 20,
    /// 30, 40 and 50.
    /// </summary>
    void Line1(){
        if(lines[0].positionCount == 2){
            lines[0].positionCount = 3;
            lines[0].SetPosition(2,new Vector2(10f,lds[0].y));
            l1pos = new Vector2(10f,lds[0].y);
            DOTween.To(()=>l1pos, x=> l1pos = x, new Vector2(10f,lds[l1end+5].y), 0.2f).OnComplete(Line1);
        }else if(lines[0].positionCount == 3){
            lines[0].positionCount=4;
            lines[0].SetPosition(3,new Vector2(10f,lds[l1end+5].y));
            l1pos =new Vector2(10f,lds[l1end+5].y);
            DOTween.To(()=>l1pos, x=> l1pos = x, lds[l1end+5], 0.2f).OnComplete(()=>{ l1b = false; });
        }
    }
    void Line2(){
        if(lines[1].positionCount == 2){
            lines[1].positionCount = 3;
            lines[1].SetPosition(2,new Vector2(20f,lds[1].y));
            l2pos = new Vector2(20f,lds[1].y);
            DOTween.To(()=>l2pos, x=> l2pos = x, new Vector2(20f,lds[l2end+5].y), 0.2f).OnComplete(Line2);
        }else if(lines[1].positionCount == 3){
            lines[1].positionCount=4;
            lines[1].SetPosition(3,new Vector2(20f,lds[l2end+5].y));
            l2pos = new Vector2(20f,lds[l2end+5].y);
            DOTween.To(()=>l2pos, x=> l2pos = x, lds[l2end+5], 0.2f).OnComplete(()=>{ l2b = false; });
        }
    }

    void Line3(){
        if(lines[2].positionCount == 2){
            lines[2].positionCount = 3;
            lines[2].SetPosition(2,new Vector2(30f,lds[2].y));
            l3pos = new Vector2(30f,lds[2].y);
            DOTween.To(()=>l3pos, x=> l3pos = x, new Vector2(30f,lds[l3end+5].y), 0.2f).OnComplete(Line3);
        }else if(lines[2].positionCount == 3){
            lines[2].positionCount=4;
            lines[2].SetPosition(3,new Vector2(30f,lds[l3end+5].y));
            l3pos = new Vector2(30f,lds[l3end+5].y);
            DOTween.To(()=>l3pos, x=> l3pos = x, lds[l3end+5], 0.2f).OnComplete(()=>{ l3b = false; });
        }
    }
    void Line4(){
        if(lines[3].positionCount == 2){
            lines[3].positionCount = 3;
            lines[3].SetPosition(2,new Vector2(40f,lds[3].y));
            l4pos = new Vector2(40f,lds[3].y);
            DOTween.To(()=>l4pos, x=> l4pos = x, new Vector2(40f,lds[l4end+5].y), 0.2f).OnComplete(Line4);
        }else if(lines[3].positionCount == 3){
            lines[3].positionCount=4;
            lines[3].SetPosition(3,new Vector2(40f,lds[l4end+5].y));
            l4pos = new Vector2(40f,lds[l4end+5].y);
            DOTween.To(()=>l4pos, x=> l4pos = x, lds[l4end+5], 0.2f).OnComplete(()=>{ l4b = false; });
        }
    }
    void Line5(){
        if(lines[4].positionCount == 2){
            lines[4].positionCount = 3;
            lines[4].SetPosition(2,new Vector2(50f,lds[4].y));
            l5pos = new Vector2(50f,lds[4].y);
            DOTween.To(()=>l5pos, x=> l5pos = x, new Vector2(50f,lds[l5end+5].y), 0.2f).OnComplete(Line5);
        }else if(lines[4].positionCount == 3){
            lines[4].positionCount=4;
            lines[4].SetPosition(3,new Vector2(50f,lds[l5end+5].y));
            l5pos = new Vector2(50f,lds[l5end+5].y);
            DOTween.To(()=>l5pos, x=> l5pos = x, lds[l5end+5], 0.2f).OnComplete(()=>{ l5b = false; });
        }
    }
}
