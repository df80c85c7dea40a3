/*
 * Helpers for chained string replacement and for reading trimmed text, integers and floats from
 * XML nodes by XPath.
 */
using System.Globalization;
using System.Xml;

/// <summary>
/// 文字列と設定XMLの補助
/// </summary>
public static class MyExtention
{
    /// <summary>
    /// targets をすべて replacement に置き換える
    /// </summary>
    public static string MultipleReplace(string s, string replacement, string[] targets)
    {
        foreach (string target in targets)
        {
            // Replacements run in order on the result so far, so each later target also sees text
            // produced by earlier replacements.
            s = s.Replace(target, replacement);
        }
        return s;
    }

    /// <summary>
    /// xpath のノードの文字列（ノードが無ければ例外：呼び出し側が既定値に切り替える）
    /// </summary>
    public static string StringParse(XmlNode doc, string xpath)
    {
        XmlNode node = doc.SelectSingleNode(xpath);
        if (node == null)
        {
            // Throws instead of returning a default, so IntParse and SingleParse also throw for a
            // missing node.
            throw new XmlException("node not found: " + xpath);
        }
        return node.InnerText.Trim();
    }

    /// <summary>
    /// xpath のノードの整数
    /// </summary>
    public static int IntParse(XmlNode doc, string xpath)
    {
        return int.Parse(StringParse(doc, xpath), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// xpath のノードの実数
    /// </summary>
    public static float SingleParse(XmlNode doc, string xpath)
    {
        // Invariant culture keeps "1.5" parsing with a dot whatever the device locale.
        return float.Parse(StringParse(doc, xpath), CultureInfo.InvariantCulture);
    }
}
