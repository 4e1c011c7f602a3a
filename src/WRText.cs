using System.IO;
using System.Collections;
using UnityEngine;

public class WRText : MonoBehaviour {

    ArrayList infoall;
    public GUISkin skin;
    public static WRText instance;

    // Use this for initialization
    void Start()
    {
        instance = this;
        FileInfo f = new FileInfo(Application.persistentDataPath + "//" + "MyData.txt");
        if (!f.Exists)
        {
            // Each call appends one line after the first call creates the file, giving seven
            // lines.
            CreateFile(Application.persistentDataPath, "MyData.txt", "0");
            CreateFile(Application.persistentDataPath, "MyData.txt", "0");
            CreateFile(Application.persistentDataPath, "MyData.txt", "0");
            CreateFile(Application.persistentDataPath, "MyData.txt", "0");
            CreateFile(Application.persistentDataPath, "MyData.txt", "0");
            CreateFile(Application.persistentDataPath, "MyData.txt", "0");
            CreateFile(Application.persistentDataPath, "MyData.txt", "0");
        }

        infoall = LoadFile (Application.persistentDataPath, "MyData.txt") ;

    }

    public bool GetInfo(int index)
    {
        // Reading from disk each time picks up writes made since Start; an index past the last
        // line throws.
        infoall = LoadFile(Application.persistentDataPath, "MyData.txt");
        if ((string)infoall[index] == "1")
        {
            return true;
        }
        return false;
    }

    public void SetInfo(int index)
    {
        // The file is deleted and rewritten line by line from infoall, so infoall must already
        // hold at least seven entries.
        DeleteFile(Application.persistentDataPath, "MyData.txt");

        bool cjDone1 = false;
        bool cjDone2 = false;
        bool cjDone4 = false;
        bool cjDone5 = false;

        // Set first, so the flags below see this achievement too.
        infoall[index] = "1";
        for (int i = 0; i < 7; i++)
        {
            if (i == 2 && (string)infoall[2] == "1")
            {
                cjDone1 = true;
            }
            if (i == 3 && (string)infoall[3] == "1")
            {
                cjDone2 = true;
            }
            if (i == 4 && (string)infoall[4] == "1")
            {
                cjDone4 = true;
            }
            if (i == 5 && (string)infoall[5] == "1")
            {
                cjDone5 = true;
            }
            if (i == index)
            {
                CreateFile(Application.persistentDataPath, "MyData.txt", "1");
                infoall[i] = "1";
            }
            else if (i == 6)
            {
                if (cjDone1 && cjDone2 && cjDone4 && cjDone5)
                {
                    CreateFile(Application.persistentDataPath, "MyData.txt", "1");
                }
                else
                {
                    CreateFile(Application.persistentDataPath, "MyData.txt", "0");
                }
            }
            else
            {
                CreateFile(Application.persistentDataPath, "MyData.txt", (string)infoall[i]);
            }
        }

    }

    void GetAllCJ()
    {
        // With seven lines this checks indexes 2, 3 and 4; if none of them is "0", it sets flag 5.
        for (int i = 2; i < infoall.Count - 2; i++)
        {
            if ((string)infoall[i] == "0")
            {
                return;
            }
        }
        instance.SetInfo(5);
    }

    void CreateFile(string path, string name, string info)
    {
        StreamWriter sw;
        FileInfo t = new FileInfo(path + "//" + name);
        // Creates the file on the first write and appends one line per call afterwards.
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            sw = t.AppendText();
        }
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();
    }

    ArrayList LoadFile(string path, string name)
    {
        StreamReader sr = null;
        try
        {
            sr = File.OpenText(path + "//" + name);
        }
        catch (System.Exception)
        {
            // A file that cannot be opened yields null rather than an empty list.
            return null;
        }
        string line;
        ArrayList lines = new ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            lines.Add(line);
        }
        sr.Close();
        sr.Dispose();
        return lines;
    }

    void DeleteFile(string path, string name)
    {
        System.IO.File.Delete(path + "//" + name);
    }
}
