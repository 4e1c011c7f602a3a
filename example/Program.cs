// The start: Unity is the host that loads the game's scripts and it cannot run here, so this does
// the host's part and no more. It builds the game scene, registers the level-1 panel (a keypad),
// sets the game going, then reads commands from standard input:
//   click NAME      clicks the active object of that name
//   wait SECONDS    runs frames
// What the game logs goes to standard output; it stops at the end of input.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        Host.Reset(Path.Combine(Path.GetTempPath(), "escape-game-example", Guid.NewGuid().ToString("N")));
        Host.Echo = true;
        GameManager.updataURL = "http://127.0.0.1:9/";

        GameScene.RegisterPanels();
        GameObject scene1 = GameScene.Prefab("1/scene1");
        scene1.AddComponent<scenePanel_common>();
        GameObject keypad = GameScene.Node(scene1, "keypad");
        JianPan jianPan = keypad.AddComponent<JianPan>();
        jianPan.t = GameScene.Add<Text>(keypad, "screen");
        jianPan.ans = "1234";
        string[] keys = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "-", "+" };
        jianPan.buts = new Transform[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            jianPan.buts[i] = GameScene.Node(keypad, "keys/" + keys[i]).transform;
        }
        GameObject door = GameScene.Node(scene1, "door");
        door.SetActive(false);
        jianPan.完成后要打开的物体列表 = new[] { door };
        jianPan.saveOpenInfoKey = "keypad";

        GameScene.Build();
        Host.Run(1f);
        Report();

        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(' ', 2);
            if (parts[0] == "click" && parts.Length == 2)
            {
                GameObject target = GameObject.Find(parts[1]);
                if (target == null)
                {
                    Console.WriteLine("no active object named " + parts[1]);
                }
                else
                {
                    Host.Click(target);
                    Host.Step();
                }
            }
            else if (parts[0] == "wait" && parts.Length == 2)
            {
                Host.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (parts[0] != "")
            {
                Console.WriteLine("unknown command: " + line);
                continue;
            }
            Report();
        }
        return 0;
    }

    static void Report()
    {
        GameObject screen = GameObject.Find("Canvas_scene/PanelRoot/container/scene1/keypad/screen");
        GameObject door = GameObject.Find("door");
        Console.WriteLine("> keypad: [" + (screen == null ? "?" : screen.GetComponent<Text>().text) + "]  door: " + (door == null ? "closed" : "open"));
    }
}
