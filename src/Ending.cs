using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using ActTransmission;

public class Ending : MonoBehaviour
{
    [SerializeField]
    Transform pageobj;
    [SerializeField]
    AnimationCurve ani_curve;
    [SerializeField]
    Popup popup;
    [SerializeField]
    GameObject buttons;

    List<TweenAlpha> pages = new List<TweenAlpha>();

    int count = 0;

    void Awake()
    {
        foreach (var t in pageobj.Cast<Transform>().OrderBy(t => t.name))
        {
            var sprite = t.GetComponent<UI2DSprite>();
            sprite.alpha = 0f;
            sprite.SetActive(false);

            var tweenalpha = t.gameObject.AddComponent<TweenAlpha>();

            tweenalpha.from = 0f;
            tweenalpha.to = 1f;
            tweenalpha.animationCurve = ani_curve;
            tweenalpha.duration = 1f;

            tweenalpha.SetOnFinished(TweenFinish);
            pages.Add(tweenalpha);
        }
    }

    IEnumerator Start()
    {
        Singleton<FadeManager>.Instance.IsLodingAnima = false;
        yield return StartCoroutine(Singleton<FadeManager>.Instance.Brightly(0.5f));

        AudioController.PlayMusic("タイトル・リザルト");
        Singleton<FadeManager>.Instance.IsLodingAnima = true;

        pages[0].SetActive(true);
    }

    void TweenFinish()
    {
        count++;

        if (count == 1)
        {
            CoroutineCommon.CallWaitForSeconds(2f, () =>
            {
                pages[0].PlayReverse();
            });
        }
        else if (count == 2)
        {
            pages[0].SetActive(false);
            CoroutineCommon.CallWaitForSeconds(2f, () =>
            {
                pages[1].SetActive(true);
            });
        }
        else if (count == 3)
        {
            CoroutineCommon.CallWaitForSeconds(2f, () =>
            {
                pages[1].PlayReverse();
            });
        }
        else if (count == 4)
        {
            pages[1].SetActive(false);
            CoroutineCommon.CallWaitForSeconds(2f, () =>
            {
                pages[2].SetActive(true);
            });
        }
        else if (count == 5)
        {
            StartCoroutine(ILastShow());
        }
    }

    IEnumerator ILastShow()
    {
        yield return new WaitForSeconds(1f);

        if(PlayerPrefs.GetInt("感想") != 1)
            popup.body.SetActive(true);
        else
            buttons.SetActive(true);
    }

    /// <summary>
    /// Yes
    /// </summary>
    public void OnHowWas(string objname)
    {
        popup.popupobj.SetActive(false);
        if (objname == "Yes")
            popup.reviewobj.SetActive(true);
        else
            popup.reportobj.SetActive(true);
    }

    /// <summary>
    /// Yes
    /// </summary>
    public void OnReview(string objname)
    {
        if (objname == "Yes")
        {
            PlayerPrefs.SetInt("感想", 1);

            var postD = new PostData("review",1);
            StartCoroutine(DataTransmission.LogToServer(false,postD));

            StartCoroutine(IReview());
        }
        ButtonNO();
    }

    IEnumerator IReview()
    {
        AudioController.Play("MoveAndItemChoise");
        yield return new WaitForSeconds(0.2f);
        Application.OpenURL(PlayerPrefs.GetString("reviewurl"));
    }

    /// <summary>
    /// Yes
    /// </summary>
    public void OnReport(string objname)
    {
        if (objname == "Yes")
        {
            PlayerPrefs.SetInt("感想", 1);

            var postD = new PostData("report", 1);
            StartCoroutine(DataTransmission.LogToServer(false, postD));

            StartCoroutine(IReport());
        }

        ButtonNO();
    }

    IEnumerator IReport()
    {
        AudioController.Play("MoveAndItemChoise");
        yield return new WaitForSeconds(0.2f);

        string email = "support@example.com";
        string subject = PublicMethod.StringBuild("ゲームの改善点など");
        subject = PublicMethod.StringBuild(PublicMethod.MyEscapeURL(subject));
        string content = PublicMethod.StringBuild("mailto:", email, "?subject=", subject);

        Application.OpenURL(content);
    }

    /// <summary>
    /// No
    /// </summary>
    void ButtonNO()
    {
        popup.body.SetActive(false);

        buttons.SetActive(true);
    }

    public void OnLineStamp()
    {
        var postD = new PostData("linestore", 1);
        StartCoroutine(DataTransmission.LogToServer(false, postD));

        string mode = string.Empty;
#if UNITY_EDITOR
        mode = "debug";
#else
        mode = "appli";
#endif
        string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "webview/linestamp/linestamp.php");
        url = PublicMethod.StringBuild(url, "?aid=", "YOUR_APP_ID", "&os=", "android", "&hash=", PlayerPrefs.GetString("hash","none"), "&viewtype=inline", "&mode=", mode);

        Application.OpenURL(url);
    }

    public void OnTitle()
    {
        StartCoroutine(ITitle());
    }

    IEnumerator ITitle()
    {
        AudioController.Play("MoveAndItemChoise");
        yield return new WaitForSeconds(0.2f);

        AudioController.StopMusic(0.5f);
        FadeManager.SetColor(Color.white);
        StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Title", 0.5f));
    }

    [Serializable]
    struct Popup
    {
        public GameObject body;
        public TweenScale scale;
        public GameObject popupobj;
        public GameObject reviewobj;
        public GameObject reportobj;
    }
}
