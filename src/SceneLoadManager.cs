/*
 * Runs on scene start. When ad_script reports a ready video and cur_level is above 0, it shows
 * that video. Otherwise it waits one second, unloads unused assets and loads gameScene for levels
 * 1 to Max_level, or home for anything else. onLoadeOver loads the next scene and requests another
 * video ten seconds later.
 */
using UnityEngine;
using System.Collections;

public class SceneLoadManager : MonoBehaviour
{

    public static SceneLoadManager instance;
    // Use this for initialization
    void Start()
    {
        instance = this;
        if (ad_script.GetInstance().theVideoIsOK && GameManager.cur_level > 0)
        {
            ad_script.GetInstance().showVideo();
        }
        else
        {
            StartCoroutine(loadScene());

        }
        if (ad_script.instance == null)
        {
            return;
        }

        ad_script.GetInstance().hiedBanner();
    }

    IEnumerator loadScene()
    {
        yield return new WaitForSeconds(1);
        Resources.UnloadUnusedAssets();
        if (GameManager.cur_level <= GameManager.Max_level && GameManager.cur_level > 0)
        {
            Application.LoadLevelAsync("gameScene");

        }
        else
        {
          
            Application.LoadLevelAsync("home");
        }
    }

    public void onLoadeOver()
    {
        changeScene();
        StartCoroutine(reqNextVideo());

    }

    /// <summary>
    /// Picks by the sign of cur_level alone: positive loads gameScene, negative loads home, zero
    /// loads nothing. Max_level is not checked here.
    /// </summary>
    void changeScene()
    {
        if (GameManager.cur_level > 0)
        {
            Application.LoadLevelAsync("gameScene");
        }
        else if (GameManager.cur_level < 0)
        {
            Application.LoadLevelAsync("home");
        }
    }

    IEnumerator reqNextVideo()
    {

        yield return new WaitForSeconds(10);
        ad_script.GetInstance().RequestVideo();
 

    }
}
