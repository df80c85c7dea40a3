/*
 * Configures a banner of the ZucksAdNetworkBanner base from settings and shows it relative to the
 * screen. Init stores the android media ID, turns the point type into a pair of BannerPosition
 * values, and turns the size type into a width and height. Init must therefore run before Show
 * calls ShowRelative. Destroying the object hides the banner.
 */
using UnityEngine;

/// <summary>
/// カヤックのバナー
/// </summary>
public class ZucksAdRelativeBanner : ZucksAdNetworkBanner
{
    /// <summary>
    /// 初期化
    /// </summary>
    public void Init( AdSetting.ZucksInfo.BannerInfo data ) {
        string id = string.Empty;
        id = data.android;

        this.MediaId = id;

        // A point type not listed here leaves Position as it was.
        switch( data.Point ) {
            // 一番上に置く
            case AdSetting.ZucksInfo.BannerInfo.PointType.TOP:
            {
                PointMake(BannerPosition.TOP
                    , BannerPosition.CENTER_HORIZONTAL);
            }
            break;

            // 左右は中央のまま、上下を画面の中央にもって来る
            case AdSetting.ZucksInfo.BannerInfo.PointType.CENTER:
            {
                PointMake(BannerPosition.CENTER_VERTICAL
                    , BannerPosition.CENTER_HORIZONTAL);
            }
            break;

            // 左右は中央のまま、一番下に置く 
            case AdSetting.ZucksInfo.BannerInfo.PointType.BOTTOM_CENTER:
            {
                PointMake(BannerPosition.BOTTOM
                    , BannerPosition.CENTER_HORIZONTAL);
            }
            break;
        }


        // Likewise, an unlisted size leaves Width and Height unchanged.
        switch( data.Size ) {
            //320x50
            case AdSetting.ZucksInfo.BannerInfo.SizeType.SIZE_320x50:
            {
                this.Width = 320f;
                this.Height = 50f;
            }
            break;

            // 300x250
            case AdSetting.ZucksInfo.BannerInfo.SizeType.SIZE_300x250:
            {
                this.Width = 300f;
                this.Height = 250f;
            }
            break;
        }
    }


    /// <summary>
    /// 配置を決める
    /// </summary>
    /// <param name="points">バナー表示場所（物理的な場所）</param>
    private void PointMake(params BannerPosition [] points) {
        // Position ends up as the params array itself, so PointMake(BOTTOM, CENTER_HORIZONTAL)
        // stores a two-element array in that order.
        this.Position = new BannerPosition[points.Length];
        this.Position = points;
    }

    /// <summary>
    /// 表示
    /// </summary>
    public void Show() {
        DebugEx.AdLog("Zucks------->" + this.gameObject.name + "/Show");
        ShowRelative();
    }
    
    /// <summary>
    /// 非表示
    /// </summary>
    public void Hide() {
        DebugEx.AdLog("Zucks------->" + this.gameObject.name + "/Hide");
        // Written as base.Hide because this Hide hides the inherited one; a plain Hide() here
        // would call itself.
        base.Hide();
    }

    void OnDestroy() {
        Hide();
    }
}
