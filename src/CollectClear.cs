/// <summary>
/// コレクションの取得状態（PlayerPrefs "コレクション_NN" に保存する値）
/// </summary>
public enum COLLECT_CLEAR
{
    NONE = 0,
    GET = 1,
}
