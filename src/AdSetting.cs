/*
 * Serializable setting types for ads, grouped in nested static classes: web-view banners and icon
 * ads placed by a pixel Margin with a Gravity or display Mode, and Zucks banner and interstitial
 * settings that hold Android IDs. The types only hold values set in the inspector or in code. The
 * one computed part is Margin, whose Width and Height give the area left inside the margins for
 * the current screen size.
 */
using UnityEngine;
using System;

/// <summary>
/// 広告の設定の型
/// </summary>
public static class AdSetting
{
    /// <summary>
    /// WEBビュー広告の設定
    /// </summary>
    public static class WebView
    {
        /// <summary>
        /// バナーの置き場所
        /// </summary>
        public enum Gravity
        {
            /// <summary>
            /// Unity serializes enum fields by their numeric value, so reordering these members
            /// changes what already-saved settings mean; the same holds for the other enums here.
            /// </summary>
            TOP,
            CENTER,
            BOTTOM,
        }

        /// <summary>
        /// 画面の端からの余白（ピクセル）
        /// </summary>
        [Serializable]
        public struct Margin
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            /// <summary>
            /// A default Margin has all four sides at zero, so its inner area is the whole screen.
            /// </summary>
            public Margin(int left, int top, int right, int bottom)
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
            }

            /// <summary>
            /// 余白の内側の幅
            /// </summary>
            public int Width
            {
                // Read from Screen on every access, so it follows resolution changes. A
                // 720-pixel-wide screen with Left 10 and Right 20 gives 690, and the result goes
                // negative when the side margins add up to more than the screen.
                get { return Screen.width - Left - Right; }
            }

            /// <summary>
            /// 余白の内側の高さ
            /// </summary>
            public int Height
            {
                // Same rule vertically: a 1280-pixel-high screen with Top 100 and Bottom 0 gives
                // 1180.
                get { return Screen.height - Top - Bottom; }
            }

            public override string ToString()
            {
                return PublicMethod.StringBuild("Margin(left=", Left, ", top=", Top, ", right=", Right, ", bottom=", Bottom, ")");
            }
        }

        /// <summary>
        /// アイコン広告の一覧
        /// </summary>
        public static class IconList
        {
            /// <summary>
            /// 表示の種類
            /// </summary>
            public enum Mode
            {
                NORMAL,
                SUBMIT,
            }
        }

        /// <summary>
        /// アイコン広告一つの設定
        /// </summary>
        [Serializable]
        public class Icon
        {
            /// <summary>
            /// Margin is a struct, so assigning it to or from this field copies the four values
            /// rather than sharing them.
            /// </summary>
            public Margin margin;
            public IconList.Mode mode;
            public bool automaticDisplay;
            /// <summary>
            /// Starts empty rather than null, so TypeToString gives an empty string until a type is
            /// set.
            /// </summary>
            public string type = string.Empty;

            /// <summary>
            /// URL に付ける種類
            /// </summary>
            public string TypeToString
            {
                get { return type; }
            }
        }

        /// <summary>
        /// バナー/レクタングル広告一つの設定
        /// </summary>
        [Serializable]
        public class BannerList
        {
            public Margin margin;
            public Gravity gravity;
            public bool automaticDisplay;
            public string type = string.Empty;

            /// <summary>
            /// URL に付ける種類
            /// </summary>
            public string TypeToString
            {
                get { return type; }
            }
        }
    }

    /// <summary>
    /// Zucks 広告の設定
    /// </summary>
    public static class ZucksInfo
    {
        /// <summary>
        /// バナーの設定
        /// </summary>
        [Serializable]
        public class BannerInfo
        {
            /// <summary>
            /// 置き場所
            /// </summary>
            public enum PointType
            {
                TOP,
                CENTER,
                BOTTOM_CENTER,
            }

            /// <summary>
            /// 大きさ
            /// </summary>
            public enum SizeType
            {
                SIZE_320x50,
                SIZE_300x250,
            }

            /// <summary>
            /// android のメディアID
            /// </summary>
            public string android = string.Empty;
            public PointType Point;
            public SizeType Size;
        }

        /// <summary>
        /// インタースティシャルの設定
        /// </summary>
        [Serializable]
        public class InterInfo
        {
            /// <summary>
            /// Created with the instance, so a new InterInfo already has an Android ID holder.
            /// </summary>
            public IdInfo android = new IdInfo();
        }

        /// <summary>
        /// OS 別の ID
        /// </summary>
        [Serializable]
        public class IdInfo
        {
            public string メディアID = string.Empty;
        }
    }
}
