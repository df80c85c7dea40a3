/*
 * Fades the screen by driving one full-screen widget's alpha, and loads scenes once it is dark.
 * Every fade runs as a coroutine on this object and takes a new fadenumber. A running Fade checks
 * that number each frame and quits when another fade or SetActive has taken a newer one, so the
 * latest request wins. ILoad uses the same counter after loading: if the new scene starts its own
 * fade within two frames, the automatic fade-in is skipped.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 画面フェード管理（シーンをまたいで残る）
/// 全画面のウィジェットの alpha でフェードし、暗くなった所でシーンを切り替える。
/// フェードの処理はこのオブジェクトのコルーチンで走るので、呼び出し元がシーン切り替えで消えても続く。
/// </summary>
public class FadeManager : Singleton<FadeManager>
{
    #region SerializeField

    /// <summary>
    /// フェード用の全画面ウィジェット（このオブジェクトの子。透明の間は非アクティブ）
    /// </summary>
    [SerializeField]
    private UIWidget fade;

    /// <summary>
    /// 「ロード中」表示
    /// </summary>
    [SerializeField]
    private GameObject nowloadinglabel;

    #endregion

    #region Variable

    /// <summary>
    /// 今の不透明度
    /// </summary>
    private float alpha;

    /// <summary>
    /// 今の色
    /// </summary>
    private Color color = Color.black;

    /// <summary>
    /// フェードを始めるたびに増える番号（新しいフェードが古いフェードを止める）
    /// </summary>
    private int fadenumber;

    /// <summary>
    /// ロードアニメーション中
    /// </summary>
    private static bool isloading;

    #endregion

    #region Property

    /// <summary>
    /// 「ロード中」表示
    /// </summary>
    public GameObject NowLoadingLabel
    {
        get { return nowloadinglabel; }
    }

    /// <summary>
    /// ロードアニメーションを使うか
    /// </summary>
    public bool IsLodingAnima { get; set; } = true;

    #endregion

    #region Function Static

    /// <summary>
    /// フェードを今すぐ表示/非表示にする（動いているフェードは止まる）
    /// </summary>
    public static void SetActive(bool active, float alpha)
    {
        FadeManager manager = Instance;
        // Bumping the counter makes any running Fade stop on its next frame, so that fade cannot
        // overwrite this alpha.
        manager.fadenumber++;
        manager.SetAlpha(alpha);
        if (manager.fade != null)
        {
            // Runs after SetAlpha, so this choice wins: SetActive(true, 0) leaves the widget
            // active though fully transparent.
            manager.fade.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// フェードの色（不透明度はそのまま）
    /// </summary>
    public static void SetColor(Color color)
    {
        FadeManager manager = Instance;
        manager.color = color;
        manager.SetAlpha(manager.alpha);
    }

    /// <summary>
    /// ロードアニメーション開始
    /// </summary>
    public static void LoadingStart()
    {
        LoadingAnimation loading = Singleton<LoadingAnimation>.Instance;
        if (loading != null)
        {
            isloading = true;
            loading.AnimaStart(0.25f);
        }
    }

    /// <summary>
    /// ロードアニメーション終了
    /// </summary>
    public static void LoadingStop()
    {
        LoadingAnimation loading = Singleton<LoadingAnimation>.Instance;
        // Stops only after a matching LoadingStart, so an extra stop call does nothing.
        if (loading != null && isloading)
        {
            isloading = false;
            loading.AnimaStop(0.25f);
        }
    }

    #endregion

    #region Function Base

    /// <summary>
    /// 明るくする（フェードイン）
    /// </summary>
    public IEnumerator Brightly(float interval)
    {
        yield return StartCoroutine(IBrightly(interval));
    }

    /// <summary>
    /// 暗くしてからシーンを読み込む（フェードアウト）
    /// </summary>
    public IEnumerator Darkly(string scene, float interval)
    {
        yield return StartCoroutine(ILoad(scene, interval, 0f, interval));
    }

    /// <summary>
    /// 暗くして action を実行し、wait 秒待ってから明るくする
    /// </summary>
    public IEnumerator TransFade(float interval, Action action)
    {
        return TransFade(interval, action, Color.white, 0f);
    }

    /// <summary>
    /// color で暗くして action を実行し、wait 秒待ってから明るくする
    /// </summary>
    public IEnumerator TransFade(float interval, Action action, Color color, float wait)
    {
        SetColor(color);
        // The colour stays set after the fade; later fades use it until SetColor is called again.
        yield return StartCoroutine(ITransFade(interval, action, wait));
    }

    /// <summary>
    /// 1 秒で暗くしてシーンを読み込む
    /// </summary>
    public void LoadLevel(string scene)
    {
        LoadLevel(scene, 1f, 0f);
    }

    /// <summary>
    /// fadeout 秒で暗くし、wait 秒待ってシーンを読み込む
    /// </summary>
    public void LoadLevel(string scene, float fadeout, float wait)
    {
        StartCoroutine(ILoad(scene, fadeout, wait, fadeout));
    }

    private IEnumerator IBrightly(float interval)
    {
        yield return StartCoroutine(Fade(0f, interval));
        // Reached even when the Fade was cut short by a newer one, so the label is hidden either
        // way.
        if (nowloadinglabel != null)
        {
            nowloadinglabel.SetActive(false);
        }
    }

    private IEnumerator ITransFade(float interval, Action action, float wait)
    {
        yield return StartCoroutine(Fade(1f, interval));
        if (action != null)
        {
            // Runs once the darkening coroutine ends, which is full cover unless a newer fade cut
            // it short.
            action();
        }
        if (wait > 0f)
        {
            yield return new WaitForSeconds(wait);
        }
        yield return StartCoroutine(Fade(0f, interval));
    }

    /// <summary>
    /// 暗くしてシーンを読み込む。読み込んだシーンが自分でフェードを始めなければ、fadein 秒で明るくする
    /// </summary>
    private IEnumerator ILoad(string scene, float fadeout, float wait, float fadein)
    {
        yield return StartCoroutine(Fade(1f, fadeout));
        if (wait > 0f)
        {
            yield return new WaitForSeconds(wait);
        }

        Application.LoadLevel(scene);
        // Captured after the load call. If the new scene's Start begins a fade, the counter moves
        // on, for example from 5 to 6, and the check below skips the fade-in.
        int number = fadenumber;

        // 読み込みはこのフレームの終わり。次のフレームで新しいシーンの Start が走る
        yield return null;
        yield return null;

        if (number == fadenumber)
        {
            yield return StartCoroutine(IBrightly(fadein));
        }
    }

    /// <summary>
    /// 今の不透明度から to まで interval 秒で変える
    /// </summary>
    private IEnumerator Fade(float to, float interval)
    {
        int number = ++fadenumber;
        // Starting from the current alpha lets an interrupted fade carry on from where it stopped,
        // for example from 0.4 to 1 instead of from 0 to 1.
        float from = alpha;
        float time = 0f;

        SetAlpha(from);
        // With an interval of zero or less the loop is skipped and the alpha jumps straight to the
        // target.
        while (time < interval)
        {
            yield return null;
            if (number != fadenumber)
            {
                yield break;
            }
            time += Time.deltaTime;
            // Mathf.Lerp clamps its factor, so overshooting the interval in the last frame still
            // stops at the target. Halfway through a 1-second fade from 0 to 1 this gives 0.5.
            SetAlpha(Mathf.Lerp(from, to, time / interval));
        }
        SetAlpha(to);
    }

    /// <summary>
    /// 不透明度をウィジェットに反映（透明なら非アクティブ）
    /// </summary>
    private void SetAlpha(float value)
    {
        alpha = value;
        if (fade != null)
        {
            fade.color = new Color(color.r, color.g, color.b, value);
            fade.alpha = value;
            // Transparent means inactive, so the widget is switched off whenever a fade ends at
            // zero.
            fade.gameObject.SetActive(value > 0f);
        }
    }

    #endregion
}
