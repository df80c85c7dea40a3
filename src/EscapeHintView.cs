using UnityEngine;

/// <summary>
/// エスケープヒントタッチ領域用スクリプト
/// </summary>
public class EscapeHintView : MonoBehaviour
{
	#region Function UnityEngine

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
    }

    #endregion
}
