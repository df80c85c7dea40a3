using UnityEngine;

/// <summary>
/// タイトルのエスケープ関係バナー（アクト広告を閉じた後に出す）
/// 枠の名前はオブジェクト名。表示は AdManager に任せる（広告オフなら出ない）
/// </summary>
public class AdEscapeBaner : MonoBehaviour
{
    #region Function Base

    /// <summary>
    /// 表示
    /// </summary>
    public void Show()
    {
        Singleton<AdManager>.Instance.BannerShow(gameObject.name);
    }

    /// <summary>
    /// 非表示
    /// </summary>
    public void Hide()
    {
        Singleton<AdManager>.Instance.BannerHide(gameObject.name);
    }

    #endregion
}
