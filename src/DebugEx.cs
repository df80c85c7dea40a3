using UnityEngine;

/// <summary>
/// 種類別のログ出力（コンソールへ）
/// </summary>
public static class DebugEx
{
    /// <summary>
    /// 広告関係のログ
    /// </summary>
    public static void AdLog(object message)
    {
        Debug.Log("[Ad] " + message);
    }

    /// <summary>
    /// 広告関係の警告
    /// </summary>
    public static void AdLogWarning(object message)
    {
        Debug.LogWarning("[Ad] " + message);
    }

    /// <summary>
    /// 設定XML関係のログ
    /// </summary>
    public static void XMLLog(object message)
    {
        Debug.Log("[XML] " + message);
    }
}
