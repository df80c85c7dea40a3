using UnityEngine;
using System.Xml;
using System;
using System.IO;

/// <summary>XML読み込みくん</summary>
public class LoadXml : MonoBehaviour
{
	public int updateRag = -1;
	XmlDocument doc = new XmlDocument();

	private void Awake()
	{
		LoadingXml();
	}

	private void LoadingXml()
	{
		string fileName = string.Empty;
#if UNITY_EDITOR
		fileName = "init_and.php";
#else
        fileName = "init_and.php";
#endif
        string XMLFilePath = PublicMethod.StringBuild(ServerExamination.BaseURL, fileName, "?version=" , "106");

		DateTime newDt = DateTime.Now;
		DateTime oldDt = DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime", "01/01/2000 00:00:00"));
		int result = DateTime.Compare(DateTime.Now.AddMinutes(updateRag), oldDt);
		DebugEx.XMLLog("XMLFilePath------------>" + XMLFilePath);
		if (0 > result)
		{
			DebugEx.XMLLog("LoadXml:dont update");
			return;
		}

        DebugEx.XMLLog("LoadXml:start update");
        PlayerPrefs.SetString("getSettingXmlTime", newDt.ToString());

        try
        {
            doc.Load(XMLFilePath);
            try
            {
                SetAppliSettings();
                try
                {
                    SetGameSettings();
                }
                catch (IOException e)
                {
                    string log = PublicMethod.StringBuild("GameSetting Err!!!\n", e.Message);
                    SetGameSettingsFaild(log);
                }
                catch (Exception e)
                {
                    string log = PublicMethod.StringBuild("GameSetting Err!!!\n", e.Message);
                    SetGameSettingsFaild(log);
                }
            }
            catch (IOException e)
            {
                string log = PublicMethod.StringBuild( "AppliSetting Err!!!\n", e.Message);
                SetAppliSettingsFaild(log);
            }
            catch (Exception e)
            {
                string log = PublicMethod.StringBuild("AppliSetting Err!!!\n", e.Message);
                SetAppliSettingsFaild(log);
            }
        }
        catch (IOException e)
        {
            string log = PublicMethod.StringBuild("LoadXML Err!!!\n", e.Message);
            LoadFaild(log);
        }
        catch (Exception e)
        {
            string log = PublicMethod.StringBuild("LoadXML Err!!!\n", e.Message);
            LoadFaild(log);
        }
    }	
    #region アプリ設定
    /// <summary>
    /// アプリ設定
    /// </summary>
    private void SetAppliSettings()
	{
		string adenable = MyExtention.StringParse(doc, "settings/adenable");
		PlayerPrefs.SetString("adenable", adenable);

		string bannermode = MyExtention.StringParse(doc, "settings/bannermode");
		PlayerPrefs.SetString("bannermode", bannermode);

		string rectanglemode = MyExtention.StringParse(doc, "settings/rectanglemode");
		PlayerPrefs.SetString("rectanglemode", rectanglemode);

		string iconadmode = MyExtention.StringParse(doc, "settings/iconadmode");
		PlayerPrefs.SetString("iconadmode", iconadmode);

		string wallmode = MyExtention.StringParse(doc, "settings/wallmode");
		PlayerPrefs.SetString("wallmode", wallmode);

		string interstitialmode = MyExtention.StringParse(doc, "settings/interstitialmode");
		PlayerPrefs.SetString("interstitialmode", interstitialmode);

        int actadRate = MyExtention.IntParse(doc, "settings/actadrate");
		PlayerPrefs.SetInt("actadRate", actadRate);

		string actadPackage = MyExtention.StringParse(doc, "settings/actadpackage");
        PlayerPrefs.SetString("actadPackage", actadPackage);
	}
    #endregion アプリ設定
    #region ゲーム設定
    /// <summary>
    /// ゲーム設定
    /// </summary>
    private void SetGameSettings()
	{
		string reviewurl = MyExtention.StringParse(doc, "settings/game/reviewurl");
		PlayerPrefs.SetString("reviewurl", reviewurl);

		float toolpos = MyExtention.SingleParse(doc, "settings/game/toolpos");
		PlayerPrefs.SetFloat("toolpos", toolpos);

		string clearanima = MyExtention.StringParse(doc, "settings/game/clearanima");
		PlayerPrefs.SetString("clearanima", clearanima);

		string fadetime = MyExtention.StringParse(doc, "settings/game/fadetime");
		PlayerPrefs.SetString("fadetime", fadetime);

		string firstfadetime = MyExtention.StringParse(doc, "settings/game/firstfadetime");
		PlayerPrefs.SetString("firstfadetime", firstfadetime);
	}
    #endregion ゲーム設定

    #region 記載されていない場合
    /// <summary>エラー発生時フォールバック</summary>
    private void LoadFaild(string err)
    {
        if (!string.IsNullOrEmpty(err)) Debug.LogError(err);
        SetAppliSettingsFaild();
        SetGameSettingsFaild();
    }

    /// <summary>
    /// アプリ設定
    /// </summary>
    private void SetAppliSettingsFaild(string err = "")
    {
        if (!string.IsNullOrEmpty(err)) Debug.LogError(err);

        //actadレート
        if (!PlayerPrefs.HasKey("actadRate")) PlayerPrefs.SetInt("actadRate", 0);
        if (!PlayerPrefs.HasKey("adenable")) PlayerPrefs.SetString("adenable", "adon");
        if (!PlayerPrefs.HasKey("bannermode")) PlayerPrefs.SetString("bannermode", "nend");
        if (!PlayerPrefs.HasKey("rectanglemode")) PlayerPrefs.SetString("rectanglemode", "nend");
        if (!PlayerPrefs.HasKey("iconadmode")) PlayerPrefs.SetString("iconadmode", "nend");
        if (!PlayerPrefs.HasKey("wallmode")) PlayerPrefs.SetString("wallmode", "appp");
        if (!PlayerPrefs.HasKey("interstitialmode")) PlayerPrefs.SetString("interstitialmode", "nend");
        
        if (!PlayerPrefs.HasKey("actadPackage")) PlayerPrefs.SetString("actadPackage", "com.app.supp.aaaaaa");
        if (!PlayerPrefs.HasKey("actadRate")) PlayerPrefs.SetInt("actadRate", 10);
	}

    /// <summary> ゲーム設定 </summary>
    private void SetGameSettingsFaild(string err = "")
    {
        if (!string.IsNullOrEmpty(err)) Debug.LogError(err);
        string reviewurl = string.Empty;
        reviewurl = "https://review.example/app";
        if (!PlayerPrefs.HasKey("reviewurl")) PlayerPrefs.SetString("reviewurl", reviewurl);

        if (!PlayerPrefs.HasKey("toolpos")) PlayerPrefs.SetFloat("toolpos", (float)3.0);

        if (!PlayerPrefs.HasKey("clearanima")) PlayerPrefs.SetString("clearanima", "off");
        if (!PlayerPrefs.HasKey("firstfadetime")) PlayerPrefs.SetString("firstfadetime", "1,1.5");
        if (!PlayerPrefs.HasKey("fadetime")) PlayerPrefs.SetString("fadetime", "1,1.5");
    }
    #endregion 記載されていない場合
}
