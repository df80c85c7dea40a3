/*
 * Static loader for game settings. It fetches the GameSetting asset from Resources, can read a
 * parameter XML document into one shared XmlDocument, and feeds text assets into the setting's
 * stage and common TextData. IsLoad guards LoadXML and LoadSetting, so whichever runs first
 * decides how Data is obtained. The text loaders call LoadSetting before WriteData so that Data is
 * present, and the private parse helpers read values from the shared document by XPath.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

public class GameDataExtension
{
    public static bool IsLoad { get; private set; }
    public static GameSetting Data { get; private set; }
    /// <summary>
    /// Filled only by LoadXML; every parse helper reads from it.
    /// </summary>
    static XmlDocument param = new XmlDocument();

    static string path = "http://game-config.example/params.php";

    public static void LoadXML()
    {
        if (IsLoad) { return; }

        Data = Resources.Load<GameSetting>("Settings/GameSetting");
        Debug.Log(Data != null ? "GameSetting------->読み込み成功" : "GameSetting------->読み込み失敗");
        Debug.Log("param-------->" + param);
        try
        {
            // Set before the read, so a failed download still counts as loaded and later calls to
            // either loader return at once.
            IsLoad = true;
            XmlReaderSettings settings = new XmlReaderSettings();
            // Ignoring the DTD lets a document that declares one load without the declaration
            // being processed.
            settings.DtdProcessing = DtdProcessing.Ignore;
            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                param.Load(reader);
            }
            SetGameData();
            StringBuilder sb = new StringBuilder();
            sb.Append(Path.GetFileName(path));
            sb.Append("------->読み込み成功");
            Debug.Log(sb.ToString());
        }
        catch(Exception _e)
        {
            // Any failure is only logged; Data keeps whatever Resources.Load returned above.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(_e.Message);
            sb.Append(Path.GetFileName(path));
            sb.Append("------->読み込み失敗");
            Debug.LogError(sb.ToString());
        }
    }
    public static void LoadSetting()
    {
        if (IsLoad) { return; }
        // Only loads when LoadXML has not already supplied Data.
        if (Data == null)
        {
            Data = Resources.Load<GameSetting>("GameSetting");
            Debug.Log(Data != null ? "GameSetting------->読み込み成功" : "GameSetting------->読み込み失敗");
            IsLoad = true;
        }
    }

    public static void LoadResourceStageText(string path)
    {
        LoadSetting();
        TextAsset[] text = Resources.LoadAll<TextAsset>(path);
        for (int i = 0; i < text.Length; i++)
        {
            // Joins continuation lines: a line that starts with "+" is attached to the previous
            // one, so "k=a,b,c,d,x\n+e,f,g,h,y" becomes one key line holding two segments for
            // TextData.
            string rebuilddata = text[i].text.Replace("\n+", "+");
            // Each asset becomes one new Data entry appended after the existing ones; that list
            // index is what TextData.GetText later uses as the stage number.
            Data.StageText.WriteData(rebuilddata);
        }
    }

    public static void LoadResourceCommonText(string path)
    {
        LoadSetting();
        TextAsset[] text = Resources.LoadAll<TextAsset>(path);
        for (int i = 0; i < text.Length; i++)
        {
            string rebuilddata = text[i].text.Replace("\n+", "+");
            Data.CommonText.WriteData(rebuilddata);
        }
    }

    static void SetGameData()
    {
    }
    static void SetTapData()
    {
    }

    /// <summary>
    /// Concatenates the pieces with no separator, e.g. "/root" and "/item" give "/root/item".
    /// </summary>
    static string TagCreate(params string[] tags)
    {
        StringBuilder str = new StringBuilder();
        for (int i = 0; i < tags.Length; ++i)
        {
            str.Append(tags[i]);
        }
        return str.ToString();
    }

    static decimal DecimalParse(string tag)
    {
        // Uses only the first node the XPath matches, and reading InnerText fails with an
        // exception when nothing matches. After whitespace is stripped, a failed TryParse leaves
        // 0.
        var result = Replace(param.SelectNodes(tag)[0].InnerText);
        var dresult = new decimal(0);
        decimal.TryParse(result, out dresult);
        return dresult;
    }

    static float SingleParse(string tag)
    {
        var result = Replace(param.SelectNodes(tag)[0].InnerText);
        var dresult = 0f;
        float.TryParse(result, out dresult);
        return dresult;
    }

    static int IntParse(string tag)
    {
        var result = Replace(param.SelectNodes(tag)[0].InnerText);
        var dresult = 0;
        int.TryParse(result, out dresult);
        return dresult;
    }

    static string StringParse(string tag)
    {
        var result = Replace(param.SelectNodes(tag)[0].InnerText);
        return result;
    }


    static decimal[] DecimalParses(string tag)
    {
        // Splits on commas after stripping, e.g. " 1, 2,x" becomes "1,2,x" and yields 1, 2 and 0,
        // since an element that fails to parse stays 0.
        var result = Replace(param.SelectNodes(tag)[0].InnerText).Split(',');
        var dresult = new decimal[result.Length];
        for (int i = 0; i < result.Length; ++i)
        {
            decimal.TryParse(result[i], out dresult[i]);
        }
        return dresult;
    }

    static float[] SingleParses(string tag)
    {
        var result = Replace(param.SelectNodes(tag)[0].InnerText).Split(',');
        var resultrecv = new float[result.Length];
        for (int i = 0; i < result.Length; ++i)
        {
            float.TryParse(result[i], out resultrecv[i]);
        }
        return resultrecv;
    }

    static int[] IntParses(string tag)
    {
        var result = Replace(param.SelectNodes(tag)[0].InnerText).Split(',');
        var resultrecv = new int[result.Length];
        for (int i = 0; i < result.Length; ++i)
        {
            int.TryParse(result[i], out resultrecv[i]);
        }
        return resultrecv;
    }

    static string[] StringParses(string tag)
    {
        var result = Replace(param.SelectNodes(tag)[0].InnerText).Split(',');
        return result;
    }

    static string Replace(string text)
    {
        // Removes line feeds, ASCII spaces, full-width spaces and tabs everywhere, including
        // inside a value, so "a b" comes back as "ab".
        return text.Replace("\n", string.Empty).Replace(" ", string.Empty)
            .Replace("　", string.Empty).Replace("\t", string.Empty);
    }

}
