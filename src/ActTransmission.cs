using UnityEngine;
using System.Collections;

namespace ActTransmission
{
    /// <summary>
    /// サーバーへ送る行動ログ一件（種類と値）
    /// </summary>
    public class PostData
    {
        /// <summary>
        /// 種類 例/clearstage, linestore, review, report
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// 値 例/クリアしたステージ番号
        /// </summary>
        public int Value { get; private set; }

        public PostData(string key, int value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>
    /// 行動ログの送信
    /// </summary>
    public static class DataTransmission
    {
        /// <summary>
        /// ログのパス（BaseURL からの相対）
        /// </summary>
        private const string LogPath = "log.php";

        /// <summary>
        /// PostData をサーバーへ POST する（StartCoroutine で使う）
        /// 失敗はログに出すだけで、ゲームは止めない
        /// </summary>
        /// <param name="isdebug">true なら返答もログに出す</param>
        /// <param name="data">送るデータ</param>
        public static IEnumerator LogToServer(bool isdebug, PostData data)
        {
            WWWForm form = new WWWForm();
            form.AddField("os", "android");
            form.AddField("key", data.Key);
            form.AddField("value", data.Value);

            string url = PublicMethod.StringBuild(ServerExamination.BaseURL, LogPath);
            using (WWW www = new WWW(url, form))
            {
                yield return www;

                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.Log(PublicMethod.StringBuild("LogToServer Err!!! ", url, " ", www.error));
                }
                else if (isdebug)
                {
                    Debug.Log(PublicMethod.StringBuild("LogToServer ", data.Key, "=", data.Value, " ", www.text));
                }
            }
        }
    }
}
