using UnityEngine;

/// <summary>
/// シーン内に一つだけある MonoBehaviour への入口
/// Instance は T（またはその派生クラス）の生きているインスタンスを探して覚えておき、
/// 覚えたものが破棄されたら探し直す。シーンに無ければ null。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    #region Variable

    /// <summary>
    /// 見つけたインスタンス
    /// </summary>
    private static T instance;

    #endregion

    #region Property

    /// <summary>
    /// インスタンス
    /// </summary>
    public static T Instance
    {
        get
        {
            // Unity の null 判定：破棄済みのものも null と等しい
            if (instance == null)
            {
                T[] found = FindObjectsOfType<T>();
                instance = found.Length > 0 ? found[0] : null;
            }
            return instance;
        }
    }

    #endregion
}
