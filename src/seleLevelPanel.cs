/*
 * Unlock runs on Awake and can be run again through instance. It walks level1, level2 and so on
 * until a name is missing, and hides each lock where the level is 1 or GetLevelState returns 1.
 */
using UnityEngine;

/// <summary>
/// 选关面板：子物体 levelN 下的 lock 在第 N 关解锁后隐藏（第 1 关一开始就能玩）。
/// </summary>
public class seleLevelPanel : MonoBehaviour
{
    public static seleLevelPanel instance;

    void Awake()
    {
        instance = this;
        Unlock();
    }

    public void Unlock()
    {
        for (int level = 1; transform.Find("level" + level) != null; level++)
        {
            bool unlocked = level == 1 || GameManager.GetLevelState(level) == 1;
            transform.Find("level" + level + "/lock").gameObject.SetActive(!unlocked);
        }
    }
}
