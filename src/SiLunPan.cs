/*
 * Runs a swap puzzle of four rows, each a ring of buttons whose two values sit side by side in
 * that row's array. Awake saves the starting arrays and OnEnable restores them, so the puzzle
 * restarts each time the object is enabled. A first click highlights a button and a second click
 * swaps the value pairs of both buttons, even across rows. It then draws a shrinking line between
 * them and redraws texts, lights and progress bars in that order. When all twenty junction lights
 * across the four rows match, Check calls onOpen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SiLunPan : baseGuizi
{
    public Transform p1;
    public Transform p2;
    public Transform p3;
    public Transform p4;

    
    /// <summary>
    /// Button names are read by character: the first is the row digit '1' to '4' and the third is
    /// the 1-based slot digit, as in "3p2". JiaoHuan and GetValue rely on this layout.
    /// </summary>
    public Transform[] but1s;  // 用于存储4个p1底下的按钮
    public Transform[] but2s;  // 用于存储4个p2底下的按钮
    public Transform[] but3s;  // 用于存储4个p3底下的按钮
    public Transform[] but4s;  // 用于存储4个p4底下的按钮
    
    /// <summary>
    /// Child 0 of each light shows when its junction does not match and child 1 when it does. Index
    /// 4 is the wrap-around light, so each light array needs five entries.
    /// </summary>
    public Transform[] d1s;  // 用于存储5个字段灯（表示每排是否成功）
    public Transform[] d2s; 
    public Transform[] d3s;  
    public Transform[] d4s;  
    
    
    /// <summary>
    /// One bar Image per row, filled by 0.2 for each lit light.
    /// </summary>
    public Transform[] jdts;  // 进度条
    
    
    // pv1[0] 和 pv1[1] 代表p1[0] 和 p1[1]  p1[1]对应p1[2];
    // pv1[2] 和 pv1[3] 代表p1[2] 和 p1[3]  p1[3]对应p1[4];
    // pv1[4] 和 pv1[5] 代表p1[4] 和 p1[5]  p1[5]对应p1[6];
    // pv1[6] 和 pv1[7] 代表p1[6] 和 p1[7]  p1[7]对应p1[8];
    // pv1[8] 和 pv1[9] 代表p1[8] 和 p1[9]  p1[0]对应p1[9];
    // 即 1号排用pv1这个数组来对应
    // pv2对应2排， pv3对应3排，pv4对应4排,规则一致。
    
    public int[] pv1;
    /// <summary>
    /// Every row array needs at least ten entries, because DengUpdate reads index 9. Slot k of a
    /// button maps to indices 2k-2 and 2k-1.
    /// </summary>
    public int[] pv2;
    public int[] pv3;
    public int[] pv4;
    
    
    /// <summary>
    /// Starting copies of the row arrays, filled in Awake and copied back by OnInit. All four are
    /// sized from pv1, so every row must share its length.
    /// </summary>
    public int[] ipv1;
    
    public int[] ipv2;
    public int[] ipv3;
    public int[] ipv4;
    
    
    void Awake()
    {
        print("存储初始值");
        // Awake runs before OnEnable, so these copies exist before the first OnInit copies them
        // back into the row arrays.
        ipv1 = new int[pv1.Length];
        ipv2 = new int[pv1.Length];
        ipv3 = new int[pv1.Length];
        ipv4 = new int[pv1.Length];
        for (int i = 0; i < pv1.Length; i++)
        {
            ipv1[i] = pv1[i];
            
             ipv2[i] = pv2[i];
                
              ipv3[i] = pv3[i];
            
                ipv4[i] = pv4[i];
                
        }
    }
    void Start()
    {
        // Every button of every row goes to the same handler. Row and slot come from the clicked
        // button's name, not from which array holds it.
        for (int i = 0; i < but1s.Length; i++)
        {
            NewEventInterface.AddOnEvent(but1s[i],JiaoHuan, "onClick");
        }
        for (int i = 0; i < but2s.Length; i++)
        {
            NewEventInterface.AddOnEvent(but2s[i],JiaoHuan, "onClick");
        }
        for (int i = 0; i < but3s.Length; i++)
        {
            NewEventInterface.AddOnEvent(but3s[i],JiaoHuan, "onClick");
        }
        for (int i = 0; i < but4s.Length; i++)
        {
            NewEventInterface.AddOnEvent(but4s[i],JiaoHuan, "onClick");
        }
        DengUpdate();    // 第一次先开灯
        JDTUpdate();// 进度条的更新
    }

    private void OnEnable()
    {
       
        OnInit();
    }

    private void OnInit()
    {
        print("初始化");
        // Restores the starting values, which undoes the swaps made while the object was last
        // enabled. It then redraws in the order DengUpdate, then JDTUpdate, which the bars need.
        for (int i = 0; i < pv1.Length; i++)
        {
            pv1[i] = ipv1[i];
            pv2[i] = ipv2[i];
            pv3[i] = ipv3[i];
            pv4[i] = ipv4[i];
        }
        TextUpdate();
        DengUpdate();    // 第一次先开灯
        JDTUpdate();// 进度条的更新
    }
    
    
    // 纯更新
    void Update()
    {
        // While the Tx tween runs, the line's start point follows pos1 toward the second button,
        // so the line shrinks onto it. isline turns off at 0.39 s, before the line is destroyed at
        // 0.4 s.
        if (isline)
        {
            line.SetPosition(0,pos1);
        }
    }

   
    
    /// <summary>
    /// The first button of a pending swap, or null when none is selected; its child 0 is the
    /// highlight.
    /// </summary>
    public Transform str1;
    public Material mat;
    //点击事件的交换（交换两个按钮的内容）
    void JiaoHuan(Transform tr)
    {
        // These four buttons are fixed: clicking one cancels any pending selection and swaps
        // nothing.
        if(tr.name == "1p1" || tr.name == "2p3" || tr.name == "3p1" || tr.name == "4p1")
        {
            if (str1 != null)
            {
                str1.GetChild(0).gameObject.SetActive(false);
            }
            str1 = null;
            return;
        }
        if (str1 == null)
        {
            print("选我选我");
            str1 = tr;
            str1.GetChild(0).gameObject.SetActive(true);
            
        }
        else
        {
            print("与我交换吧");
            tr.GetChild(0).gameObject.SetActive(true);
            // Both pairs are read before either is written, so the swap needs no temporary copy.
            // Clicking the same button twice writes its values back unchanged.
            int[] ints1 = GetValue(str1.name);     
            int[] ints2 = GetValue(tr.name);       
            char[] s1 = str1.name.ToCharArray();     // s1 [0]  p几排  s1[2] 第几个按钮
            int i1 =  int.Parse(s1[2].ToString());   // s1[2] 为一位数，因为最多9个按钮
            
            char[] s2 = tr.name.ToCharArray();
            int i2 =  int.Parse(s2[2].ToString());
            /*
             *
             * 需要根据s1[0] 和s1[2]   s1[2] = 3；
             * i1*2 - 2 = 3*2 - 2 = 6 -2 = 4
             * i1*2 -1 = 5
             * 对应pv[4]和pv[5]
             */
            
            // 交换小球
            switch (s1[0])
            {
                // Example: str1 "1p3" and tr "2p5" give i1 = 3 and i2 = 5. pv1[4] and pv1[5] take
                // the old pv2[8] and pv2[9], and the second switch puts the old pv1[4] and pv1[5]
                // there.
                case '1':
                    pv1[i1*2-2] = ints2[0];
                    pv1[i1*2-1] = ints2[1];
                    break;
                case '2':
                    pv2[i1*2-2] = ints2[0];
                    pv2[i1*2-1] = ints2[1];
                    break;
                case '3':
                    pv3[i1*2-2] = ints2[0];
                    pv3[i1*2-1] = ints2[1];
                    break;
                case '4':
                    pv4[i1*2-2] = ints2[0];
                    pv4[i1*2-1] = ints2[1];
                    break;
            }
            switch (s2[0])
            {
                case '1':
                    pv1[i2*2-2] = ints1[0];
                    pv1[i2*2-1] = ints1[1];
                    break;
                case '2':
                    pv2[i2*2-2] = ints1[0];
                    pv2[i2*2-1] = ints1[1];
                    break;
                case '3':
                    pv3[i2*2-2] = ints1[0];
                    pv3[i2*2-1] = ints1[1];
                    break;
                case '4':
                    pv4[i2*2-2] = ints1[0];
                    pv4[i2*2-1] = ints1[1];
                    break;
            }
            
            // Tx only draws. DengUpdate must run before JDTUpdate because it sets the dv counts
            // that the bars read.
            Tx(str1,tr);                         // 特效
            TextUpdate();                        // 交换数值
            DengUpdate();                        // 灯的变动
            JDTUpdate();                         // 进度条的更新
            
            
            
            // The first button's highlight goes off at once; the second's stays on until HideGo
            // runs.
            str1.GetChild(0).gameObject.SetActive(false);
            // The second button's highlight stays on for 0.45 s, just after the 0.4 s line is
            // destroyed. A new swap within that time hides the earlier highlight at once and
            // restarts the wait.
            CancelInvoke("HideGo");
            if (hidetr != null && hidetr != tr)
            {
                HideGo();
            }
            hidetr = tr;
            this.Invoke("HideGo",0.45f);
            // 动画后关掉ui特效
            
            
            // 最后把现在选中的对象定为null
            str1 = null;
            
           
            
        }
    }
    /// <summary>
    /// The button whose highlight HideGo turns off; it is set after each swap and cleared by
    /// HideGo.
    /// </summary>
    Transform hidetr;
    void HideGo()
    {
        hidetr.GetChild(0).gameObject.SetActive(false);
        hidetr = null;
    }
    
    
    /// <summary>
    /// pos1 is tweened from the first button's position to pos2 and read by Update each frame.
    /// </summary>
    private Vector2 pos1;
    private Vector2 pos2;
    private bool isline;
    private LineRenderer line;
    void Tx(Transform t1,Transform t2)
    {
        print("特效相当厉害呀");
       
             // Each swap makes a new line object whose world-space ends sit at the two buttons' x
             // and y. Destroy removes it after 0.4 s.
             line = new GameObject("Line").AddComponent<LineRenderer>();
          
            line.sortingOrder = 99;
            line.material = mat;
            line.positionCount = 2;
            line.startWidth = 0.6f;
            line.endWidth = 0.6f;
            line.startColor = new Color(0.39f, 0.78f, 0.78f, 0.3f);
            line.endColor = new Color(0.39f, 0.78f, 0.78f, 0.6f);
            line.useWorldSpace = true;
            line.SetPosition(0,new Vector2(t1.position.x, t1.position.y));
            line.SetPosition(1,new Vector2(t2.position.x, t2.position.y));
            pos1 = new Vector2(t1.position.x, t1.position.y);
            pos2 =  new Vector2(t2.position.x, t2.position.y);
            isline = true;
            // The tween writes the pos1 field, not the line, so the line only moves through
            // Update.
            DOTween.To(() => pos1, x => pos1= x, pos2, 0.39f).OnComplete(() =>
            {
                isline = false;
            });
            Destroy(line.gameObject,0.4f);
          

        
        
    }
    

    /// <summary>
    /// 根据n的关键词返回值
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    int[] GetValue(string n)
    {
       
        // Returns a new two-element array holding the slot's pair, left value first. A row
        // character other than '1' to '4' leaves both zero. Example: "2p4" gives i1 = 4, so it
        // returns pv2[6] and pv2[7].
        int[] value = new int[2];
        // 提炼关键值
        char[] s1 = n.ToCharArray();     // s1 [0]  p几排  s1[2] 第几个按钮
        int i1 =  int.Parse(s1[2].ToString());   // s1[2] 为一位数，因为最多9个按钮

        switch (s1[0])
        {
                case '1':
                    value[0] = pv1[i1 * 2 - 2];
                    value[1] = pv1[i1 * 2 - 1];
                    break;
                 case '2':
                     value[0] = pv2[i1 * 2 - 2];
                     value[1] = pv2[i1 * 2 - 1];
                     break;
                     
                 case '3':
                     value[0] = pv3[i1 * 2 - 2];
                     value[1] = pv3[i1 * 2 - 1];
                     break;

                 case '4':
                     value[0] = pv4[i1 * 2 - 2];
                     value[1] = pv4[i1 * 2 - 1];
                     break;

                     
        }
        print( value[0]+ "|" +value[1]);
        return value;
    }


    void TextUpdate()
    {
        // Child i of a row panel shows index i of its array, so each panel needs its Text children
        // in array order.
        for (int i = 0; i < pv1.Length; i++)
        {
            p1.GetChild(i).GetComponent<Text>().text = pv1[i].ToString();
        }
        for (int i = 0; i < pv2.Length; i++)
        {
            p2.GetChild(i).GetComponent<Text>().text = pv2[i].ToString();
        }
        for (int i = 0; i < pv3.Length; i++)
        {
            p3.GetChild(i).GetComponent<Text>().text = pv3[i].ToString();
        }
        for (int i = 0; i < pv4.Length; i++)
        {
            p4.GetChild(i).GetComponent<Text>().text = pv4[i].ToString();
        }
    }

    /// <summary>
    /// Lit-light counts per row, 0 to 5, written by DengUpdate and read by JDTUpdate and Check.
    /// </summary>
    int dv1 = 0;
    int dv2 = 0;
    int dv3 = 0;
    int dv4 = 0;
    void DengUpdate()
    {
        // 统计成功的排数
       int d1 = 0;
       int d2 = 0;
       int d3 = 0;
       int d4 = 0;
       
       // Lights 0 to 3 compare the right value of one slot with the left value of the next. i = 0
       // checks pv1[1] against pv1[2], and i = 3 checks pv1[7] against pv1[8].
       for (int i = 0; i < 4; i++)                         //    pv1[i*2+1] == pv1[i*2+2] 
       {
           if (pv1[i*2+1] == pv1[i*2+2])
           {
               d1++;
               d1s[i].GetChild(0).gameObject.SetActive(false);   
               d1s[i].GetChild(1).gameObject.SetActive(true);
           }
           else
           {
               d1s[i].GetChild(0).gameObject.SetActive(true);  
               d1s[i].GetChild(1).gameObject.SetActive(false);
           }
       }
       // 特殊的灯判断
       if (pv1[0] == pv1[9])
       {
           // Light 4 closes the ring by comparing the left value of slot 1 with the right value of
           // slot 5.
           d1++;
           d1s[4].GetChild(0).gameObject.SetActive(false);   
           d1s[4].GetChild(1).gameObject.SetActive(true);
       }
       else
       {
           d1s[4].GetChild(0).gameObject.SetActive(true);  
           d1s[4].GetChild(1).gameObject.SetActive(false);
       }
       
       // Rows 2 to 4 repeat the same five checks on their own arrays and light sets.
       for (int i = 0; i < 4; i++)
       {
           if (pv2[i * 2 + 1] == pv2[i * 2 + 2])
           {
               d2++;
               d2s[i].GetChild(0).gameObject.SetActive(false);   
               d2s[i].GetChild(1).gameObject.SetActive(true);
           }
           else
           {
               d2s[i].GetChild(0).gameObject.SetActive(true);  
               d2s[i].GetChild(1).gameObject.SetActive(false);
           }
       }
       // 特殊的灯判断
       if (pv2[0] == pv2[9])
       {
           d2++;
           d2s[4].GetChild(0).gameObject.SetActive(false);   
           d2s[4].GetChild(1).gameObject.SetActive(true);
       }
       else
       {
           d2s[4].GetChild(0).gameObject.SetActive(true);  
           d2s[4].GetChild(1).gameObject.SetActive(false);
       }
       
       
       
       for (int i = 0; i < 4; i++)
       {
           if (pv3[i * 2 + 1] == pv3[i * 2 + 2])
           {
               d3++;
               d3s[i].GetChild(0).gameObject.SetActive(false);   
               d3s[i].GetChild(1).gameObject.SetActive(true);
           }
           else
           {
               d3s[i].GetChild(0).gameObject.SetActive(true);  
               d3s[i].GetChild(1).gameObject.SetActive(false);
           }
       }
       // 特殊的灯判断
       if (pv3[0] == pv3[9])
       {
           d3++;
           d3s[4].GetChild(0).gameObject.SetActive(false);   
           d3s[4].GetChild(1).gameObject.SetActive(true);
       }
       else
       {
           d3s[4].GetChild(0).gameObject.SetActive(true);  
           d3s[4].GetChild(1).gameObject.SetActive(false);
       }
       
       
       for (int i = 0; i < 4; i++)
       {
           if (pv4[i * 2 + 1] == pv4[i * 2 + 2])
           {
               d4++;
               d4s[i].GetChild(0).gameObject.SetActive(false);   
               d4s[i].GetChild(1).gameObject.SetActive(true);
           }
           else
           {
               d4s[i].GetChild(0).gameObject.SetActive(true);  
               d4s[i].GetChild(1).gameObject.SetActive(false);
           }
       }
       // 特殊的灯判断
       if (pv4[0] == pv4[9])
       {
           d4++;
           d4s[4].GetChild(0).gameObject.SetActive(false);   
           d4s[4].GetChild(1).gameObject.SetActive(true);
       }
       else
       {
           d4s[4].GetChild(0).gameObject.SetActive(true);  
           d4s[4].GetChild(1).gameObject.SetActive(false);
       }
       
       
       // 赋值（进度条）
       dv1 = d1;
       dv2 = d2;
       dv3 = d3;
       dv4 = d4;
     
    }

    void JDTUpdate()
    {
        // Each lit light adds 0.2, so five matches fill the bar; for example, dv1 = 3 gives 0.6.
        jdts[0].GetComponent<Image>().fillAmount = 0.2f * dv1;
        jdts[1].GetComponent<Image>().fillAmount = 0.2f * dv2;
        jdts[2].GetComponent<Image>().fillAmount = 0.2f * dv3;
        jdts[3].GetComponent<Image>().fillAmount = 0.2f * dv4;
        
        Check();
    }


    void Check()
    {
        // Needs five lit lights in all four rows, that is twenty matching junctions. onOpen runs
        // again on any later call that still finds them all lit.
        if (dv1 == 5 && dv2 == 5 && dv3 == 5 && dv4 == 5) 
        {
            onOpen();
            print("成功");
        }
    }
}
