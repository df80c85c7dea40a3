/*
 * Stores dialogue text as a list of Data entries, one per loaded text asset, each mapping a key to
 * a Content made of speech Lines. WriteData parses a whole asset into a new Data entry. GetText
 * picks an entry by the current scene's ID or by an explicit stage number, and falls back to the
 * last entry when that lookup throws. Init clears the list, so indexes start from 0 again on a
 * reload.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class TextData
{
    public enum DataType
    {
        Common,
        Stage
    }

    [SerializeField] private List<Data> data = new List<Data>();


    /// <summary>
    /// このクラスのフィールドへのアクセサ
    /// </summary>
    public List<Data> GetData
    {
        get { return data; }
    }

    public void Init()
    {
        data.Clear();
    }

    /// <summary>
    /// 渡された文字列からデータに取り込む
    /// </summary>
    public void WriteData(string d_data)
    {
        data.Add(new Data(d_data));
    }

    public List<Data.Content.Line> GetText(string key)
    {
        List<Data.Content.Line> text = null;
        // Any failure, whether the index is out of range or the key is missing, falls back to the
        // last entry; e.g. with three entries and scene ID 5, data[2] is used. If the key is
        // missing there too, or the list is empty, the second lookup throws out of this method.
        try        {            text = data[SceneManager.NowSceneID].Text[key].LineData;        }
        catch (Exception e){
            text = data[data.Count - 1].Text[key].LineData;
            string str = PublicMethod.StringBuild("GetText key--->", key, "\n", e.Message);
            Debug.LogWarning(str);
        }
        return text;
    }

    public List<Data.Content.Line> GetText(int stagenum,string key)
    {
        List<Data.Content.Line> text = null;
        // Same fallback as above, with the index given by the caller instead of the current scene.
        try        {           text = data[stagenum].Text[key].LineData;       }
        catch (Exception e){
            text = data[data.Count - 1].Text[key].LineData;
            string str = PublicMethod.StringBuild("GetText key--->", key, "\n", e.Message);
            Debug.LogWarning(str);
        }
        return text;
    }

    public class Data
    {
        /// <summary>
        /// 参照チェック用
        /// </summary>
        public bool check;

        /// <summary>
        /// key:管理名 value:コンテンツ
        /// </summary>
        private Dictionary<string, Content> text = new Dictionary<string, Content>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Data(string d_data)
        {
            string[] line = d_data.Split('\n');

            for (int i = 0; i < line.Length; ++i)
            {
                // Lines that are empty or contain "//" anywhere are skipped, so a comment marker
                // inside dialogue text drops the whole line.
                if (line[i].Length == 0 || line[i].Contains("//")) { continue; }
                // Only the text between the first and second "=" is kept as the value, so a value
                // cannot contain "=".
                string[] splitdata = line[i].Split('=');

                if (splitdata.Length >= 2)
                {
                    string key = splitdata[0];
                    Content context = new Content(splitdata[1]);
                    // The first definition of a key wins; later duplicates in the same asset are
                    // ignored.
                    if(text.ContainsKey(key) == false) { text.Add(key, context); }
                }
            }
        }

        /// <summary>
        /// このクラスのセレクションフィールドへのアクセサ
        /// </summary>
        public Dictionary<string, Content> Text
        {
            get { return text; }
        }

        /// <summary>
        /// テキストのデータ格納
        /// </summary>
        public class Content
        {
            /// <summary>
            /// 参照チェック用
            /// </summary>
            public bool check;

            private List<Line> linedata_list = new List<Line>();

            public enum SoundType
            {
                BGM,
                SE
            }
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public Content(string value)
            {
                // Each "+"-separated segment becomes one Line, e.g.
                // "A,f1,有,左,Hi;;there+B,f2,n,r,Ok" gives two Lines, the first of them with a
                // two-line text.
                var splitvalue = value.Split('+');

                for(int i = 0;i < splitvalue.Length;++i)
                {
                    var splitvalu2e = splitvalue[i].Split(',');
                    // Segments with fewer than five fields are dropped, and fields after the fifth
                    // are ignored, so the text itself cannot contain commas.
                    if(splitvalu2e.Length >= 5)
                    {
                        var plate = splitvalu2e[0];
                        var face = splitvalu2e[1];
                        var plty = splitvalu2e[2];
                        var pnty = splitvalu2e[3];
                        // ";;" stands for a line break inside the displayed text.
                        var text = splitvalu2e[4].Replace(";;", "\n");
                        linedata_list.Add(new Line(plate, face, plty, pnty, text));
                    }
                }
            }
            public List<Line> LineData
            {
                get { return linedata_list; }
            }

            public class Line
            {
                public Line(string _platename, string _face, string _platetype, string _pointtype, string _text)
                {
                    platename = _platename;
                    face = _face;
                    // Any value other than "有" gives Name and any value other than "左" gives
                    // Right, so a misspelt field falls back to those without warning.
                    platetype = _platetype == "有" ? TextPlate.PlateType.Icon : TextPlate.PlateType.Name;
                    pointtype = (_pointtype == "左" ? TextPlate.PointType.Left : TextPlate.PointType.Right);
                    text = _text;
                }

                /// <summary>
                /// プレートが左右どちらか
                /// </summary>
                public string platename { get; private set; }
                /// <summary>
                /// 誰が喋ってるか
                /// </summary>
                public string face { get; private set; }
                /// <summary>
                /// 画像の中の矢印の向き
                /// </summary>
                public TextPlate.PointType pointtype { get; private set; }
                /// <summary>
                /// 枠を影つきか有影かで分けるやつ
                /// </summary>
                public TextPlate.PlateType platetype { get; private set; }
                public string text { get; private set; }


                /// <summary>
                /// The parser never sets these hooks, so they stay null until assigned.
                /// </summary>
                public Func<System.Collections.IEnumerator> ClickEvent { get; set; }
                public Action LinestartAction { get; set; }
                public Action LineendAction { get; set; }
                public Func<System.Collections.IEnumerator> LineendCoroutine { get; set; }
                public bool IsLine { get; set; }
                public Action ClickActionEvent { get; set; }
            }
        }
    }
}
