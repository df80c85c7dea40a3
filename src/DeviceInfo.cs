using UnityEngine;

/// <summary>
/// 端末の画面情報
/// 基準は幅 320 ポイント（バナー一枚分）
/// </summary>
public static class DeviceInfo
{
    /// <summary>
    /// 1 ポイントあたりのピクセル数
    /// </summary>
    public static float DpiRatio
    {
        get { return Screen.width / 320f; }
    }

    /// <summary>
    /// WEBビューの 1 ポイントあたりのピクセル数
    /// </summary>
    public static float WebDpiRatio
    {
        get { return Screen.width / 320f; }
    }
}
