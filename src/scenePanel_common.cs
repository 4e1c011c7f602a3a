/*
 * On Start, goes through every baseGuizi below the panel, inactive ones included, and activates
 * and calls showOpened on each that has a save key and whose GetCanOp is false.
 */
using UnityEngine;

/// <summary>
/// 标记场景面板：PanelManager 让带这个组件的面板滑入。
/// 面板开始时，已经保存完成状态的机关（包括隐藏的）和它完成后要打开的物体都显示出来。
/// </summary>
public class scenePanel_common : MonoBehaviour
{
    void Start()
    {
        foreach (baseGuizi guizi in GetComponentsInChildren<baseGuizi>(true))
        {
            if (!string.IsNullOrEmpty(guizi.saveOpenInfoKey) && !guizi.GetCanOp())
            {
                guizi.gameObject.SetActive(true);
                guizi.showOpened();
            }
        }
    }
}
