/*
 * Keeps a stack of UI panels under Canvas_scene/PanelRoot, loading or reusing a panel on each push
 * and hiding or destroying the top on each pop. panelList and panelListInfo grow and shrink
 * together, so one index names the same panel in both. Hidden panels are parked, inactive, under
 * this manager with a seconds stamp in AutoDestoryPanelList, and a sweep every two seconds
 * destroys those parked for two seconds or more. Panels carrying scenePanel_common are laid out on
 * PanelRoot's first child, which is slid or snapped to a per-name offset. A second part shows and
 * clears a waiting panel.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PanelManager : MonoBehaviour
{

    /// <summary>
    /// Cached PanelRoot transform, looked up again whenever it is null or its object is inactive.
    /// </summary>
    private Transform pageRoot;
    private static PanelManager instance;
    public GameObject waitingPanel = null;
    public bool readResource = false;
    private GameObject panelShowRoot;
    /// <summary>
    /// Frame time summed toward the next two-second sweep in Update.
    /// </summary>
    private float checkTime = 0;

    #region 面板列表
    /// <summary>
    /// Used as a stack: the last element is the top panel.
    /// </summary>
    public List<GameObject> panelList = new List<GameObject>();
    /// <summary>
    /// Each entry is [path, name, "true" or "false" for HeidLastPanel], saved so a destroyed panel
    /// can be loaded again by lastPanel.
    /// </summary>
    private List<List<string>> panelListInfo = new List<List<string>>();
    /// <summary>
    /// Parked panel mapped to the getTimeC second at which it was parked. Every path that shows a
    /// panel again removes it here, so the sweep does not destroy a visible panel.
    /// </summary>
    private Dictionary<GameObject, int> AutoDestoryPanelList = new Dictionary<GameObject, int>();
    public static bool isUiShow = false;

    #endregion



    /// <summary>
    /// Local position for a scene panel inside PanelRoot's first child. Each key's value here is
    /// the negation of its value in sceneParPositionDic. For scene12 that is (4544, 320) here and
    /// (-4544, -320) there, so with the child unrotated and unscaled the panel ends at PanelRoot's
    /// origin.
    /// </summary>
    private Dictionary<string, Vector3> scenePanellocalcanPositionDic = new Dictionary<string, Vector3>();
    public Dictionary<string, Vector3> sceneParPositionDic = new Dictionary<string, Vector3>();
    private List<Vector3> scenePar = new List<Vector3>();
    /// <summary>
    /// Called once, from Awake. Dictionary.Add throws on a repeated key, so a second call on the
    /// same instance would fail.
    /// </summary>
    private void initposition()
    {
       

        scenePanellocalcanPositionDic.Add("scene1", new Vector3(-1136, -320));
        scenePanellocalcanPositionDic.Add("scene2", new Vector3(-1136, 960));

        scenePanellocalcanPositionDic.Add("scene3", new Vector3(0, -320));
        scenePanellocalcanPositionDic.Add("scene4", new Vector3(0, 960));

        scenePanellocalcanPositionDic.Add("scene5", new Vector3(1136, -320));
        scenePanellocalcanPositionDic.Add("scene6", new Vector3(1136, 960));

        scenePanellocalcanPositionDic.Add("scene7", new Vector3(1136, 960));

        scenePanellocalcanPositionDic.Add("scene12", new Vector3(4544, 320));
        scenePanellocalcanPositionDic.Add("scene13", new Vector3(3408, 960));
        scenePanellocalcanPositionDic.Add("scene14", new Vector3(3408, 1280));
        scenePanellocalcanPositionDic.Add("scene15", new Vector3(2272, 960));
        scenePanellocalcanPositionDic.Add("scene16", new Vector3(4544, 960));
        scenePanellocalcanPositionDic.Add("scene17", new Vector3(5680, 960));


        scenePanellocalcanPositionDic.Add("scene18", new Vector3(7952, 320));
        scenePanellocalcanPositionDic.Add("scene21", new Vector3(7952, 320));
        scenePanellocalcanPositionDic.Add("scene22", new Vector3(7952, 320));
        scenePanellocalcanPositionDic.Add("scene30", new Vector3(7952, 320));
        scenePanellocalcanPositionDic.Add("scene31", new Vector3(9088, 320));
        scenePanellocalcanPositionDic.Add("scene32", new Vector3(10224, 320));
        scenePanellocalcanPositionDic.Add("scene33", new Vector3(10224, 0));
        scenePanellocalcanPositionDic.Add("scene34", new Vector3(9088, 0));
        scenePanellocalcanPositionDic.Add("scene35", new Vector3(7952, 0));
        scenePanellocalcanPositionDic.Add("scene36", new Vector3(10224, -320));
        scenePanellocalcanPositionDic.Add("scene37", new Vector3(9088, -320));
        scenePanellocalcanPositionDic.Add("scene38", new Vector3(7952, -320));
        scenePanellocalcanPositionDic.Add("scene39", new Vector3(10224, -320));
        scenePanellocalcanPositionDic.Add("scene40", new Vector3(11360, -320));
        scenePanellocalcanPositionDic.Add("scene41", new Vector3(12496, -320));
        scenePanellocalcanPositionDic.Add("scene42", new Vector3(13632, -320));
        scenePanellocalcanPositionDic.Add("scene43", new Vector3(13632, -1280));

        //11-19
        scenePanellocalcanPositionDic.Add("scene11", new Vector3(4544, 960));
        scenePanellocalcanPositionDic.Add("scene19", new Vector3(4544, 1280));

        scenePanellocalcanPositionDic.Add("scene10", new Vector3(4544, 640));
        scenePanellocalcanPositionDic.Add("scene9", new Vector3(4544, 1280));

        scenePanellocalcanPositionDic.Add("scene23", new Vector3(7952, 320));
        scenePanellocalcanPositionDic.Add("scene24", new Vector3(7952, 960));
        scenePanellocalcanPositionDic.Add("scene25", new Vector3(7952, 1600));
        scenePanellocalcanPositionDic.Add("scene28", new Vector3(7952, 2240));

        scenePanellocalcanPositionDic.Add("scene44", new Vector3(13632, 1280));
        scenePanellocalcanPositionDic.Add("scene45", new Vector3(13632, 1280));

        sceneParPositionDic.Add("scene1", new Vector3(1136, 320));
        sceneParPositionDic.Add("scene2", new Vector3(1136, -960));

        sceneParPositionDic.Add("scene3", new Vector3(0, 320));
        sceneParPositionDic.Add("scene4", new Vector3(0, -960));

        sceneParPositionDic.Add("scene5", new Vector3(-1136, 320));
        sceneParPositionDic.Add("scene6", new Vector3(-1136, -960));

        sceneParPositionDic.Add("scene7", new Vector3(-1136, -960));

        sceneParPositionDic.Add("scene12", new Vector3(-4544, -320));
        sceneParPositionDic.Add("scene13", new Vector3(-3408, -960));
        sceneParPositionDic.Add("scene14", new Vector3(-3408, -1280));
        sceneParPositionDic.Add("scene15", new Vector3(-2272, -960));
        sceneParPositionDic.Add("scene16", new Vector3(-4544, -960));
        sceneParPositionDic.Add("scene17", new Vector3(-5680, -960));


        sceneParPositionDic.Add("scene18", new Vector3(-7952, -320));
        sceneParPositionDic.Add("scene21", new Vector3(-7952, -320));
        sceneParPositionDic.Add("scene22", new Vector3(-7952, -320));
        sceneParPositionDic.Add("scene30", new Vector3(-7952, -320));
        sceneParPositionDic.Add("scene31", new Vector3(-9088, -320));
        sceneParPositionDic.Add("scene32", new Vector3(-10224, -320));
        sceneParPositionDic.Add("scene33", new Vector3(-10224, 0));
        sceneParPositionDic.Add("scene34", new Vector3(-9088, 0));
        sceneParPositionDic.Add("scene35", new Vector3(-7952, 0));
        sceneParPositionDic.Add("scene36", new Vector3(-10224, 320));
        sceneParPositionDic.Add("scene37", new Vector3(-9088, 320));
        sceneParPositionDic.Add("scene38", new Vector3(-7952, 320));
        sceneParPositionDic.Add("scene39", new Vector3(-10224, 320));
        sceneParPositionDic.Add("scene40", new Vector3(-11360, 320));
        sceneParPositionDic.Add("scene41", new Vector3(-12496, 320));
        sceneParPositionDic.Add("scene42", new Vector3(-13632, 320));

        //11-19
        sceneParPositionDic.Add("scene11", new Vector3(-4544, -960));
        sceneParPositionDic.Add("scene19", new Vector3(-4544, -1280));

        sceneParPositionDic.Add("scene10", new Vector3(-4544, -640));
        sceneParPositionDic.Add("scene9", new Vector3(-4544, -1280));

        sceneParPositionDic.Add("scene23", new Vector3(-7952, -320));
        sceneParPositionDic.Add("scene24", new Vector3(-7952, -960));
        sceneParPositionDic.Add("scene25", new Vector3(-7952, -1600));
        sceneParPositionDic.Add("scene28", new Vector3(-7952, -2240));

        sceneParPositionDic.Add("scene43", new Vector3(-13632, 1280));
        sceneParPositionDic.Add("scene44", new Vector3(-13632, -1280));
        sceneParPositionDic.Add("scene45", new Vector3(-13632, -1280));

    }

    /// <summary>
    /// The component created here is the only one ever stored in instance. Unity runs its Awake
    /// inside AddComponent, so PanelRoot must already exist in the scene.
    /// </summary>
    public static PanelManager GetInstance()
    {
        if (instance == null)
        {
            obj = new GameObject();
            obj.name = "PanelManager";
            instance = obj.AddComponent(typeof(PanelManager)) as PanelManager;
        }
        return instance;
    }
    void Awake()
    {
        // The position tables are filled before any Load, because Load and lastPanel index them by
        // panel name.
        initposition();
        panelShowRoot = GameObject.Find("Canvas_scene/PanelRoot");
        pageRoot = GameObject.Find("Canvas_scene/PanelRoot").transform;
    }

    // Use this for initialization
    void Start()
    {
    }

    public Transform GetPanel(string name)
    {
        GameObject obj = findChild(name);
        if(obj==null)
        {
            return null; 
        }
        return obj.transform; 
    }


    /// <summary>
    /// A parked panel is destroyed between two and about four seconds after parking, depending on
    /// where the sweep falls.
    /// </summary>
    void Update()
    {
        checkTime = checkTime + Time.deltaTime;
        if (checkTime >= 2)
        {
            checkTime = 0;
            destoryTimerOverOBJ();
        }
    }

    void destoryTimerOverOBJ()
    {
        // Keys are gathered first and removed afterwards, because changing a Dictionary while its
        // Keys are being enumerated throws.
        List<GameObject> temListstr = new List<GameObject>();
        if (AutoDestoryPanelList.Count > 0)
        {
            foreach (GameObject str in AutoDestoryPanelList.Keys)
            {
                int value = AutoDestoryPanelList[str];
                // A panel stamped at second 100 is removed on the first sweep at second 102 or
                // later.
                if (getTimeC() - value >= 2)
                {
                    temListstr.Add(str);
                }
            }
        }
        for (int i = 0; i < temListstr.Count; i++)
        {
            AutoDestoryPanelList.Remove(temListstr[i]);
            DestroyObject(temListstr[i]);
        }
    }

    /// <summary>
    /// Parks the top panel, or with dele destroys it, without revealing the one below. panelList
    /// must not be empty.
    /// </summary>
    public void heidPanel(bool dele = false)
    {
        int count = panelList.Count;
        closePanelMethod(count, dele);
    }


    /// <summary>
    /// Searches three places in order: gameSceneManager's global objects when that instance exists,
    /// the direct children of PanelRoot, then this manager's own children, where parked panels
    /// wait. The first exact name match wins, and the result is null if none matches.
    /// </summary>
    GameObject findChild(string name)
    {
        if (gameSceneManager.instance != null)
        {
            GameObject child = gameSceneManager.instance.FindGlobalOBJ(name);
            if (child != null)
            {
                return child;
            }
        }
     
      
        if (pageRoot==null|| !pageRoot.gameObject.activeSelf)
        {
            pageRoot = GameObject.Find("Canvas_scene/PanelRoot").transform;
        }
        int num = pageRoot.childCount;
        if (num > 0)
        {
            for (int i = 0; i < num; i++)
            {
                if (pageRoot.GetChild(i).name == name)
                {
                    return pageRoot.GetChild(i).gameObject;
                }
            }
        }
        int curLen = transform.childCount;
        if (curLen > 0)
        {
            for (int i = 0; i < curLen; i++)
            {
                if (transform.GetChild(i).name == name)
                {
                    return transform.GetChild(i).gameObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Whole seconds since 1970-01-01 taken as UTC and converted to local time. Only differences
    /// between two stamps are used, so the fixed offset makes no difference.
    /// </summary>
    int getTimeC()
    {
        return ConvertDateTimeInt(DateTime.Now);
    }
    private int ConvertDateTimeInt(DateTime time)
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        int t = (int)(time - startTime).TotalSeconds;
        return t;
    }

    /// <summary>
    /// Pushes a panel and returns it. The panel is reused when findChild finds it, and otherwise
    /// instantiated from Resources at path + name. HeidLastPanel hides the previous top, and
    /// isAotoDestory then schedules that top for destruction.
    /// </summary>
    public UnityEngine.Object Load(string path, string name, bool HeidLastPanel = true, bool isAotoDestory = true)
    {
        int count = panelList.Count;

        // Returns null only when path and name are both empty; one empty part is still loaded.
        if (string.IsNullOrEmpty(path + name))
        {
            return null;
        }
		
		
        GameObject obj = findChild(name);

        if (obj == null)
        {
            obj = Resources.Load(path + name) as GameObject;
            // Instantiate throws if Resources found no GameObject at path + name.
            obj = Instantiate(obj);
            obj.name = obj.name.Replace("(Clone)", string.Empty);
        }

        if (pageRoot == null || !pageRoot.gameObject.activeSelf)
        {
            pageRoot = GameObject.Find("Canvas_scene/PanelRoot").transform;
        }
        obj.transform.SetParent(transform, false);
        // Parenting to PanelRoot last leaves the panel as its last child, so it is drawn above its
        // siblings.
        obj.transform.SetParent(pageRoot, false);
        obj.name = name;
        // Turning the object off and on makes OnDisable and OnEnable run again, even for a panel
        // that was already active.
        obj.gameObject.SetActive(false);
        obj.gameObject.SetActive(true);
        float time = 0;
        if (obj.GetComponent<scenePanel_common>() != null)
        {
            time = 0.8f;
            // A further prefab is put directly under PanelRoot each time a scene panel is loaded.
            GameObject clikobj = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/防点击"));
            clikobj.transform.SetParent(GameObject.Find("Canvas_scene/PanelRoot").transform, false);
            obj.transform.SetParent(pageRoot.GetChild(0), false);
            // Throws KeyNotFoundException when a scene panel's name is missing from initposition's
            // tables.
            obj.transform.localPosition = scenePanellocalcanPositionDic[obj.name];
            pageRoot.GetChild(0).DOLocalMove(sceneParPositionDic[obj.name],time); 
        }
        // The previous top is hidden only after the slide time (0 for other panels), so it stays
        // visible under the incoming panel. count was read before the push, so count - 1 is the
        // previous top while the incoming panel is still pushed; after going back it is left shown.
        // Exceptions inside are swallowed.
        timerManager.GetInstance().addTimer(time, (int id, object user) =>
        {
            try
            {
                if (HeidLastPanel && count > 0 && panelList.Contains(obj))
                {
                    GameObject lastPanel = panelList[count - 1];
                    lastPanel.transform.SetParent(transform, false);
                    lastPanel.gameObject.SetActive(false);
                    if (isAotoDestory)
                    {
                        if (AutoDestoryPanelList.ContainsKey(lastPanel))
                        {
                            AutoDestoryPanelList[lastPanel] = getTimeC();
                        }
                        else
                        {
                            AutoDestoryPanelList.Add(lastPanel, getTimeC());
                        }
                    }
                }
            }
            catch
            {
            }


        }
        );


        // The current scene is reported, and the panel pushed, at once, not after the timer's
        // delay.
        GameManager.GetInstance().SetCurSceneTX(obj.name);
        panelList.Add(obj);

        #region 保存面板信息

        string strBool = "false";
        if (HeidLastPanel)
        {
            strBool = "true";
        }
        List<string> temppanelListInfo = new List<string>();
        temppanelListInfo.Add(path);
        temppanelListInfo.Add(name);
        temppanelListInfo.Add(strBool);
        panelListInfo.Add(temppanelListInfo);
        #endregion


        // A parked panel that has just been reused is dropped from the sweep, or it would be
        // destroyed while shown.
        if (AutoDestoryPanelList.ContainsKey(obj))
        {
            AutoDestoryPanelList.Remove(obj);
        }

        return obj;
    }

    /// <summary>
    /// Shows a prefab under the given parent, reusing any match that findChild finds by path. The
    /// result is not pushed, saved or timed, so the caller alone manages it.
    /// </summary>
    public UnityEngine.Object LoadOther(string path, Transform parent)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }


        GameObject obj = findChild(path);

        if (obj == null)
        {
            obj = Resources.Load(path) as GameObject;
            obj = Instantiate(obj);
        }
       
        obj.transform.SetParent(parent, false);
        obj.gameObject.SetActive(true);
        obj.name = path;
        return obj;
    }

    /// <summary>
    /// Pops the top panel and shows the one beneath. Does nothing with fewer than two panels. If
    /// the one beneath was destroyed, the top is popped and the saved path, name and flag are used
    /// to Load it again instead.
    /// </summary>
    public void lastPanel(bool showInit = false, bool dele = false)
    {
        // Does nothing when count is 0 or 1.
        int count = panelList.Count;
        if (count > 1)
        {
            GameObject panel = panelList[count - 2];
            // A destroyed panel compares equal to null with Unity's == operator.
            if (panel == null)
            {
                panelList.Remove(panel);
                List<string> temppanelListInfo = panelListInfo[count - 2];
                panelListInfo.RemoveAt(count - 2);
                // After the two removals both lists hold count - 1 entries, so index count - 2,
                // reached through count - 1, is now the former top.
                closePanelMethod(count - 1, dele);

                string str = temppanelListInfo[2];
                bool bool_ = false;
                if (str == "true")
                {
                    bool_ = true;
                }
                Load(temppanelListInfo[0], temppanelListInfo[1], bool_);
                return;
            }

            // When showInit is set, the off-and-on toggle re-runs the panel's OnDisable and
            // OnEnable.
            if (showInit)
            {
                panel.gameObject.SetActive(false);
            }
            panel.gameObject.SetActive(true);
            GameManager.GetInstance().SetCurSceneTX(panel.name);
            print("-------------" + panel.name);
            // The panel revealed is appended to PanelRoot before the top is removed, so it is in
            // place by the time the top goes.
            panel.transform.SetParent(pageRoot, false);
            if (panel.GetComponent<scenePanel_common>() != null)
            {
                panel.transform.SetParent(pageRoot.GetChild(0), false);
                panel.transform.localPosition = scenePanellocalcanPositionDic[panel.name];
                // Jumps straight to the resting offset, stopping a slide that is still running.
                pageRoot.GetChild(0).DOKill();
                pageRoot.GetChild(0).localPosition = sceneParPositionDic[panel.name];
            }

            if (AutoDestoryPanelList.ContainsKey(panel))
            {
                AutoDestoryPanelList.Remove(panel);
            }
            closePanelMethod(count, dele);
        }
    }

    /// <summary>
    /// count is the length of panelList, so index count - 1 is the top. With dele the panel is
    /// destroyed. Otherwise it is parked, inactive, under this manager and stamped for the sweep,
    /// and a re-park refreshes its stamp. In both cases its entries leave both lists.
    /// </summary>
    void closePanelMethod(int count, bool dele = false)
    {
        GameObject closePanel = panelList[count - 1];
        if (dele)
        {
            DestroyObject(closePanel);
        }
        else
        {
            closePanel.transform.SetParent(transform, false);
            closePanel.gameObject.SetActive(false);
            if (AutoDestoryPanelList.ContainsKey(closePanel))
            {
                AutoDestoryPanelList[closePanel] = getTimeC();
            }
            else
            {
                AutoDestoryPanelList.Add(closePanel, getTimeC());
            }
        }
        // Remove takes out the first matching element. This is the top unless the same object
        // appears lower in the stack too.
        panelList.Remove(closePanel);
        panelListInfo.RemoveAt(count - 1);
    }

    /// <summary>
    /// Holds the object GetInstance creates. showWaiting uses a local variable of the same name
    /// instead.
    /// </summary>
    static GameObject obj = null;

    /// <summary>
    /// Replaces any current waiting panel with a new one from Prefabs/public/waiting under parent.
    /// A second of 0 keeps it until closeWaiting is called. Otherwise it closes after that many
    /// seconds.
    /// </summary>
    public void showWaiting(int second, Transform parent)
    {
        if (waitingPanel != null)
        {
            GameObject.Destroy(waitingPanel);
            waitingPanel = null;
        }
        GameObject obj = Resources.Load("Prefabs/public/waiting") as GameObject;
        obj = Instantiate(obj);
        obj.transform.SetParent(parent, false);
        obj.gameObject.SetActive(true);
        waitingPanel = obj;
        if (second != 0)
        {
            // A coroutine from an earlier call keeps running, so it still calls closeWaiting when
            // its own time runs out.
            StartCoroutine(closeCoro(second));
        }
    }

    /// <summary>
    /// GameManager's closeWaiting_ is called even when no waiting panel exists.
    /// </summary>
    public void closeWaiting()
    {
        if (waitingPanel != null)
        {
            GameObject.Destroy(waitingPanel);
            waitingPanel = null;
        }
        GameManager.GetInstance().closeWaiting_();
    }

    IEnumerator closeCoro(int second)
    {
        yield return new WaitForSeconds(second);
        closeWaiting();
    }
}
