/*
 * Fades a full-screen background sprite to cover scene changes. Awake adds two disabled TweenAlpha
 * components to the sprite's object, one rising from 0 to 1 and one falling back to 0, and hides
 * the object. FadeinStart and FadeoutStart drive those tweens and run a stored coroutine when each
 * one finishes, so a fade-out follows a fade-in that left the object shown. The I-prefixed
 * coroutines instead set alpha frame by frame themselves; ITrans and ITransAction split the time
 * into two halves and run the given work while the screen is fully covered.
 */
using UnityEngine;
using System.Collections;
using System;

public class StageFade : MonoBehaviour
{
    /// <summary>
    /// Both tweens act on the alpha of the same object.
    /// </summary>
    struct TweenObj
    {
        public TweenAlpha fadein, fadeout;
    }

    ////////////////////////フェード終了時のメソッド保持構造体------------------------------
    public struct FinishMethod
    {
        /// <summary>
        /// Read by IFadeinFinish and IFadeoutFinish when a tween completes; null means nothing
        /// extra runs.
        /// </summary>
        public Func<IEnumerator> fadein, fadeout;

        public FinishMethod(Func<IEnumerator> _fadein, Func<IEnumerator> _fadeout)
        {
            fadein = _fadein;
            fadeout = _fadeout;
        }
    }

    ////////////////////////インスペクター設定項目------------------------------

    //ゲーム開始時にフェードする背景
    [SerializeField]
    SpriteRenderer bgfade;

    ////////////////////////変数------------------------------
    TweenObj tweenbg;

    //フェード前にアクティブをオンにするためのキャッシュ
    GameObject cache_gameobj;

    //フェードインアウト後の終了関数格納
    public FinishMethod fnish;
    private Action fadeinmethod;
    private Action fadeoutmethod;

    ////////////////////////プロパティ------------------------------

    //背景フェードのアクティブ化プロパティ
    public bool IsFadeBg
    {
        // Reads cache_gameobj, which Awake sets, so using this property before Awake throws a
        // NullReferenceException.
        get { return cache_gameobj.activeSelf; }
        set { cache_gameobj.SetActive(value); }
    }

    void Awake()
    {
        cache_gameobj = bgfade.gameObject;

        tweenbg.fadein = cache_gameobj.AddComponent<TweenAlpha>();
        // Disabled right away so the tween does not start playing the moment it is added.
        tweenbg.fadein.enabled = false;
        // 開始時の値を保持
        tweenbg.fadein.from = 0f;
        // 終了時の値を保持
        tweenbg.fadein.to = 1f;

        tweenbg.fadeout = cache_gameobj.AddComponent<TweenAlpha>();
        tweenbg.fadeout.enabled = false;
        // 開始時の値を保持
        tweenbg.fadeout.from = 1f;
        // 終了時の値を保持
        tweenbg.fadeout.to = 0f;

        // Hidden until a fade starts; FadeinStart shows it and IFadeoutFinish hides it again.
        IsFadeBg = false;
    }

    void Start()
    {

    }

    ////////////////////////==============TWEENフェードインアウト終了後に数列指定
    public void FadeinStart(Func<IEnumerator> method, Color color, float fadetime)
    {
        tweenbg.fadein.duration = fadetime;

        fnish.fadein = method;
        bgfade.color = color;

        IsFadeBg = true;

        // SetOnFinished replaces any earlier handler, so repeated fades do not stack callbacks.
        tweenbg.fadein.SetOnFinished(() =>
        {
            StartCoroutine(IFadeinFinish());
        });

        tweenbg.fadein.PlayForward();
    }

    /// <summary>
    /// Does not show the background; it relies on an earlier fade-in having left it shown and
    /// opaque.
    /// </summary>
    public void FadeoutStart(Func<IEnumerator> method, Color color, float fadetime)
    {
        tweenbg.fadeout.duration = fadetime;

        fnish.fadeout = method;
        bgfade.color = color;

        tweenbg.fadeout.SetOnFinished(() =>
        {
            StartCoroutine(IFadeoutFinish());
        });

        tweenbg.fadeout.PlayForward();
    }

    ////////////////////////フェードイン終了時にデリゲート処理が可能
    IEnumerator IFadeinFinish()
    {
        if (fnish.fadein != null)
        {
            yield return StartCoroutine(fnish.fadein());
        }
        else
        {
            yield return null;
        }
    }

    ////////////////////////フェードアウト終了時にデリゲート処理が可能
    IEnumerator IFadeoutFinish()
    {
        // Hides the background and rewinds both tweens so the next FadeinStart begins again from
        // alpha 0.
        IsFadeBg = false;

        tweenbg.fadein.enabled = false;
        tweenbg.fadeout.enabled = false;
        tweenbg.fadein.ResetToBeginning();
        tweenbg.fadeout.ResetToBeginning();

        if (fnish.fadeout != null)
        {
            yield return StartCoroutine(fnish.fadeout());
        }
        else
        {
            yield return null;
        }
    }

    ////////////////////////==============FadeIn開始用コルーチン
    public IEnumerator IFadeinStart(Func<IEnumerator> method, Color color, float fadetime)
    {
        bgfade.color = color;
        bgfade.SetColor(1.0f);
        bgfade.SetActive(true);

        // Elapsed time is measured from the level's clock, and alpha follows diff/interval; for
        // example, fadetime 2 gives an alpha of 0.5 after 1 second.
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = fadetime;

        // The last pass sees diff just past interval; Lerp clamps the ratio to 1, so the final
        // value is exactly the end alpha.
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0f, 1f, diff / interval);

            bgfade.SetColor(alpha);

            yield return null;
        }

        // Runs after the fade completes, with the background left shown at full alpha.
        yield return StartCoroutine(method());
    }

    //////////////////////////==============FadeOut開始用コルーチン
    public IEnumerator IFadeoutStart(Func<IEnumerator> method, Color color, float fadetime)
    {
        bgfade.color = color;
        bgfade.SetColor(1.0f);
        bgfade.SetActive(true);

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = fadetime;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1f, 0f, diff / interval);

            bgfade.SetColor(alpha);

            yield return null;
        }


        // Sets the end state explicitly and hides the background before method runs.
        bgfade.SetColor(0.0f);
        bgfade.SetActive(false);

        yield return StartCoroutine(method());
    }

    /////////////////////////==================シーン間遷移の際にフェードさせる仕様でメソッドの実行タイミングをフェード中で行う処理
    public IEnumerator ITransAction(Action method, Color color, float fadetime)
    {
        bgfade.color = color;
        bgfade.SetColor(1.0f);
        bgfade.SetActive(true);

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        // Each half takes half of fadetime: with fadetime 1 the screen covers in 0.5 s, the work
        // runs, and then it clears in 0.5 s.
        float interval = fadetime / 2;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0f, 1f, diff / interval);

            bgfade.SetColor(alpha);

            yield return null;
        }

        // Runs in a single frame while the screen is fully covered.
        if (method != null) method();

        // The clock is read again, so the second half is timed from when the work ended rather
        // than from the start of the fade.
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1f, 0f, diff / interval);

            bgfade.SetColor(alpha);

            yield return null;
        }

        // Leaves the background transparent and hidden so it no longer covers the scene.
        bgfade.SetColor(0f);
        bgfade.SetActive(false);

        yield return null;

    }

    /////////////////////////==================シーン間遷移の際にフェードさせる仕様でメソッドの実行タイミングをフェード中で行う処理
    public IEnumerator ITrans(Func<IEnumerator> method, Color color, float fadetime)
    {
        bgfade.color = color;
        bgfade.SetColor(1.0f);
        bgfade.SetActive(true);

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = fadetime / 2;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0f, 1f, diff / interval);

            bgfade.SetColor(alpha);

            yield return null;
        }
        
        // Unlike ITransAction, the work may span several frames, and the fade back waits until its
        // coroutine completes.
        if (method != null) yield return StartCoroutine(method());

        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1f, 0f, diff / interval);

            bgfade.SetColor(alpha);

            yield return null;
        }

        bgfade.SetColor(0f);
        bgfade.SetActive(false);

        yield return null;

    }
}
