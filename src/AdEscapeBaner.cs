using UnityEngine;

/// <summary>
/// タイトルのエスケープ関係バナー（アクト広告を閉じた後に出す）
/// 広告オフなら出さない
/// </summary>
public class AdEscapeBaner : MonoBehaviour
{
    #region Variable

    /// <summary>
    /// 表示中
    /// </summary>
    private bool isshow;

    #endregion

    #region Function Base

    /// <summary>
    /// 表示
    /// </summary>
    public void Show()
    {
        if (!AdManager.IsAd || isshow)
        {
            return;
        }
        isshow = true;
        Engine.Print(PublicMethod.StringBuild("ad: banner ", gameObject.name, " shown"));
    }

    /// <summary>
    /// 非表示
    /// </summary>
    public void Hide()
    {
        if (!isshow)
        {
            return;
        }
        isshow = false;
        Engine.Print(PublicMethod.StringBuild("ad: banner ", gameObject.name, " hidden"));
    }

    #endregion
}
