using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 画面のスクリーンショット
/// ITakeScreenShot で撮って保存し、LoadScreenShot で指定サイズの画像として読み出す
/// </summary>
public static class ScreenShot
{
    #region Variable

    /// <summary>
    /// 最後に撮った画像（まだ撮っていなければ null）
    /// </summary>
    private static Texture2D saved;

    #endregion

    #region Function Base

    /// <summary>
    /// 画面を撮って保存し、callback を呼ぶ（StartCoroutine で使う）
    /// </summary>
    /// <param name="callback">保存後に呼ぶ処理</param>
    /// <param name="size">保存する画像の長辺のピクセル数</param>
    public static IEnumerator ITakeScreenShot(Action callback, int size)
    {
        // 描画が終わってから撮る
        yield return null;

        Texture2D shot = new Texture2D(Screen.width, Screen.height);
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        shot.Apply();
        saved = Scale(shot, size);

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 保存した画像を長辺 size ピクセルで読み出す（保存が無ければ null）
    /// </summary>
    public static Texture LoadScreenShot(int size)
    {
        if (saved == null)
        {
            return null;
        }
        return Scale(saved, size);
    }

    /// <summary>
    /// 縦横比を保って長辺を size にした画像
    /// </summary>
    private static Texture2D Scale(Texture2D source, int size)
    {
        float rate = (float)size / Mathf.Max(source.width, source.height);
        Texture2D texture = new Texture2D((int)Math.Round(source.width * rate), (int)Math.Round(source.height * rate));
        texture.Apply();
        return texture;
    }

    #endregion
}
