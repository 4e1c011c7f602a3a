/// <summary>
/// 只能放一个道具的点：放入后隐藏第 0 个子物体，直到 Hualun 重新打开（isOver = false）。
/// </summary>
public class putItem_op_oncePut : putItem_op
{
    public bool isOver;

    protected override bool CanPut()
    {
        return !isOver;
    }

    /// <summary>
    /// Hualun 读取后会隐藏放入的道具，但不清除放入状态，所以开始时不显示保存的道具。
    /// </summary>
    protected override void ShowSavedItems()
    {
    }

    protected override void OnPut()
    {
        isOver = true;
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
