using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world with a fresh data folder.</summary>
public abstract class World : IDisposable
{
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "escape-game-tests", Guid.NewGuid().ToString("N"));

    protected World()
    {
        Host.Reset(DataFolder);
        GameManager.cur_level = 1;
        GameManager.Max_level = 1;
        GameManager.isChinaAPP = false;
        GameManager.isDead = 0;
        GameManager.updata_apkURL = string.Empty;
        // No test reaches the fixed address GameManager names.
        GameManager.updataURL = "http://127.0.0.1:9/";
        GameScene.RegisterPanels();
        foreach (string path in new[] { "help/helpPanel", "Prefabs/public/storePanel", "Prefabs/public/setingPanel", "Prefabs/public/deadheiping",
            "Prefabs/public/NoNetPanel", "Prefabs/public/gotoChina", "Prefabs/public/upDataPanel" })
        {
            Node((GameObject)Resources.Load(path), path.Replace('/', '.'));
        }
    }

    /// <summary>Whether a panel made from the prefab at path is open (its marker child is active).</summary>
    protected static bool Shown(string path) { return GameObject.Find(path.Replace('/', '.')) != null; }

    public void Dispose()
    {
        Host.Reset(DataFolder);
    }

    protected static GameObject Node(GameObject root, string path) { return GameScene.Node(root, path); }

    protected static T Add<T>(GameObject root, string path = "") where T : Component { return GameScene.Add<T>(root, path); }

    protected static void Click(GameObject root, string path)
    {
        Assert.True(Host.Click(root.transform.Find(path).gameObject), "click " + path);
        Host.Step();
    }

    /// <summary>The game scene started with these items saved in the bag, on an empty scene1 panel.</summary>
    protected static gameSceneManager Game(params string[] items)
    {
        foreach (string item in items)
        {
            SQLManager.GetInstance().AddItem(item, 1, 1);
        }
        GameScene.Prefab("1/scene1").AddComponent<scenePanel_common>();
        gameSceneManager game = GameScene.Build();
        Host.Step();
        return game;
    }

    /// <summary>Opens the bag if it is closed and selects the item's slot, as the player does.</summary>
    protected static void Select(string item)
    {
        GameObject ui = GameObject.Find("Canvas_ui/Root/uiPanel");
        if (!ui.transform.Find("mask/itemRoot").gameObject.activeSelf)
        {
            Click(ui, "beibao");
            Host.Run(0.3f);
        }
        Click(ui, "mask/itemRoot/root/Viewport/root/" + item);
    }

    protected static Transform[] Children(GameObject root, params string[] paths)
    {
        return Array.ConvertAll(paths, p => Node(root, p).transform);
    }

    /// <summary>An inactive object whose components wake when Start(root) activates it, as a scene load does.</summary>
    protected static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    protected static void Start(GameObject root)
    {
        root.SetActive(true);
        Host.Step();
    }

    protected static GameObject Opened(baseGuizi puzzle)
    {
        GameObject open = Node(puzzle.gameObject.transform.root.gameObject, "opened");
        open.SetActive(false);
        puzzle.完成后要打开的物体列表 = new[] { open };
        puzzle.saveOpenInfoKey = puzzle.GetType().Name;
        return open;
    }

    protected static bool Solved(baseGuizi puzzle)
    {
        bool shown = puzzle.完成后要打开的物体列表[0].activeSelf;
        Assert.Equal(shown, !puzzle.GetCanOp());
        return shown;
    }
}
