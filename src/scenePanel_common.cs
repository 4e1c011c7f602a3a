using UnityEngine;

/// <summary>
/// 标记场景面板：PanelManager 让带这个组件的面板滑入。
/// </summary>
public class scenePanel_common : MonoBehaviour
{
}
