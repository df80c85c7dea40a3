using System;
using System.Text;

/// <summary>
/// 共通メソッド
/// </summary>
public static class PublicMethod
{
    /// <summary>
    /// 引数を順につないだ文字列
    /// </summary>
    public static string StringBuild(params object[] args)
    {
        StringBuilder builder = new StringBuilder();
        foreach (object arg in args)
        {
            builder.Append(arg);
        }
        return builder.ToString();
    }

    /// <summary>
    /// URL 用エスケープ（空白は %20、メールの件名にも使える）
    /// </summary>
    public static string MyEscapeURL(string s)
    {
        return Uri.EscapeDataString(s);
    }
}
