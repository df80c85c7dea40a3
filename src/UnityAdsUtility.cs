/*
 * Static wrapper that plays a Unity Ads video and passes its result to callbacks set by the game.
 * Init must run before UnityAdsShow, because it builds the ShowOptions whose resultCallback is
 * HandleShowResult; options stays null until then. The three setters write into one static
 * callback struct shared by every show, so each result calls whichever action was set last for it.
 * UnityAdsShow does nothing when Advertisement.IsReady is false, and in that case no callback
 * fires.
 */
using UnityEngine;
using System;


/// <summary>
/// Unity ads 動画広告
/// </summary>
public class UnityAdsUtility
{
    /// <summary>
    /// 動画広告実行結果のコールバック処理
    /// </summary>
    private struct UnityAdsCallback {
        /// <summary>
        /// Any of these may be null; HandleShowResult checks each one before invoking it.
        /// </summary>
        public Action failed;
        public Action skipped;
        public Action finished;
    }

    /// <summary>
    /// 動画広告実行結果のコールバック
    /// </summary>
    private static UnityAdsCallback unityads_callback;

    /// <summary>
    /// 実行結果のオプション
    /// </summary>
    private static UnityEngine.Advertisements.ShowOptions options;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Init () {
        // 実行結果のコールバック
        options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
    }

    /// <summary>
    /// 動画広告の表示
    /// </summary>
    public static void UnityAdsShow () {
        // 生成されていたら
        if ( UnityEngine.Advertisements.Advertisement.IsReady() ) {
            // 動画広告の再生
            UnityEngine.Advertisements.Advertisement.Show ( null, options );
        }
    }

    /// <summary>
    /// 動画広告実行結果
    /// </summary>
    /// <param name="result">結果</param>
    private static void HandleShowResult (UnityEngine.Advertisements.ShowResult result)
    {
        // 失敗した
        if (result == UnityEngine.Advertisements.ShowResult.Failed) {
            // The caller's action runs before the log line, so an action that throws skips the
            // log.
            if ( unityads_callback.failed != null ) unityads_callback.failed();
            DebugEx.AdLogWarning("再生失敗");
        }
        // スキップした
        else if (result == UnityEngine.Advertisements.ShowResult.Skipped) {
            if ( unityads_callback.skipped != null ) unityads_callback.skipped();
            DebugEx.AdLogWarning("途中でスキップした");
        }
        // 最後まで視聴
        else if (result == UnityEngine.Advertisements.ShowResult.Finished) {
            if ( unityads_callback.finished != null ) unityads_callback.finished();
            DebugEx.AdLog("最後まで再生した");
        }
    }

    /// <summary>
    /// Unity ads動画広告の状態と報酬の有無（失敗）を外部参照できるようにする
    /// </summary>
    /// <param name="failed">失敗したかどうか</param>
    public static void SetUnityAdsEventFailed( Action failed ) {
        // Each setter replaces the previous action, and passing null turns that notification off.
        unityads_callback.failed = failed;
    }

    /// <summary>
    /// Unity ads動画広告の状態と報酬の有無（スキップ）を外部参照できるようにする
    /// </summary>
    /// <param name="skipped">スキップされたかどうか</param>
    public static void SetUnityAdsEventSkipped( Action skipped ) {
        unityads_callback.skipped = skipped;
    }

    /// <summary>
    /// Unity ads動画広告の状態と報酬の有無（終了）を外部参照できるようにする
    /// </summary>
    /// <param name="finished">終了したかどうか</param>
    public static void SetUnityAdsEventFinished( Action finished ) {
        unityads_callback.finished = finished;
    }
}
