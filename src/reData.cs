/*
 * Erases every PlayerPrefs key, then calls ClearAll on the SQLiteTT instance.
 */
using UnityEngine;

/// <summary>
/// 清空存档：PlayerPrefs 和数据库。
/// </summary>
public class reData
{
    public static void clearAllData()
    {
        PlayerPrefs.DeleteAll();
        SQLiter.SQLiteTT.Instance.ClearAll();
    }
}
