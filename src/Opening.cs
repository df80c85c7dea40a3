/*
 * Plays the opening slideshow. Each tap on the trigger sprite disables its collider and runs one
 * step chosen by counter, fading the caption and the picture in turn through TweenAlpha finish
 * callbacks until the last step loads Stage01. ReSetOnFinished first makes both tweens re-enable
 * the trigger when they finish, then the step replaces one of those callbacks to chain the next
 * fade, so the trigger only comes back after the chain ends. A PlayerPrefs flag written when
 * leaving for the stage shows the skip button on later runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Opening : MonoBehaviour
{
    /// <summary>
    /// Applied to both alpha tweens in Awake, so caption and picture fade at the same speed.
    /// </summary>
    [SerializeField] private float duration;
    [SerializeField] private UI2DSprite trigger;
    [SerializeField] private UI2DSprite picture;
    [SerializeField] private UILabel label;
    [SerializeField] private UI2DSprite skipButton;
    [SerializeField] private List<Sprite> sprite = new List<Sprite>();
    [SerializeField] private List<TweenScale> blackScale = new List<TweenScale>();
    [SerializeField] private List<TweenPosition> gradationTween = new List<TweenPosition>();
    /// <summary>
    /// The steps read indexes 1 and 2 here and indexes 1 to 4 of sprite, so those entries must
    /// exist.
    /// </summary>
    [SerializeField,Multiline]private List<string> serifs = new List<string>();
    private TweenAlpha pictuerAlpha;
    private TweenAlpha labelAlpha;
    private delegate void FadeAction(FadeInOrOut _switch);
    private enum FadeInOrOut
    {
        FadeIn,
        FadeOut
    }
    private int counter = 0;

    private void Awake()
    {
        pictuerAlpha = picture.GetComponent<TweenAlpha>();
        labelAlpha = label.GetComponent<TweenAlpha>();
        labelAlpha.duration = duration;
        pictuerAlpha.duration = duration;

    }

    private void Start()
    {
        AudioController.PlayMusic("Title");
        // The skip button appears only when the flag stored by GoToStage1 equals 1.
        bool isSkip = PlayerPrefs.GetInt("一度OPみてるぅ", 0) == 1;
        if (isSkip == true) skipButton.SetActive(true);
    }

    public void OnTrigger()
    {
        // Turning the collider off stops a second tap from starting another step before the fades
        // have finished.
        trigger.ColliderOff();
        // Values 8 and 9 match no case in Addvance; from 10 on, a tap leaves for the stage
        // directly.
        if (counter >= 10)
        {
            GoToStage1();
            return;
        }
        Addvance();
    }

    private void Addvance()
    {
        ReSetOnFinished();
        switch (counter)
        {
            case 0:  //①絵を透明、テキストを表示
                // Step 0: the caption fades out, then the picture fades in; the picture's callback
                // is still the reset one, so its finish re-enables the trigger.
                labelAlpha.SetOnFinished(() =>
                {
                    FadePicture(FadeInOrOut.FadeIn);
                });
                FadeLabel(FadeInOrOut.FadeOut);
                break;
            case 1:
                // Steps 1 and 3 reverse the order: picture out, then caption in with the next
                // line, and the caption tween's reset callback restores the trigger.
                pictuerAlpha.SetOnFinished(() =>
                {
                    FadeLabel(FadeInOrOut.FadeIn);
                    SetSerif(serifs[1]);
                });
                FadePicture(FadeInOrOut.FadeOut);
                break;
            case 2:
                //②絵を別のに変える
                labelAlpha.SetOnFinished(() =>
                {
                    SetPicture(sprite[1]);
                    FadePicture(FadeInOrOut.FadeIn);
                });
                FadeLabel(FadeInOrOut.FadeOut);
                break;
            case 3:
                pictuerAlpha.SetOnFinished(() =>
                {
                    FadeLabel(FadeInOrOut.FadeIn);
                    SetSerif(serifs[2]);
                });
                FadePicture(FadeInOrOut.FadeOut);
                break;
            case 4:
                //⓷絵を別のに変える
                
                labelAlpha.SetOnFinished(() =>
                {
                    SetPicture(sprite[2]);
                    FadePicture(FadeInOrOut.FadeIn);
                });
                FadeLabel(FadeInOrOut.FadeOut);
                break;
            case 5:
                //④
                pictuerAlpha.SetOnFinished(() =>
                {
                    SetPicture(sprite[3]);
                    FadePicture(FadeInOrOut.FadeIn);
                    // This callback replaces the reset one and the caption is not faded in this
                    // step, so it has to turn the trigger back on itself.
                    trigger.ColliderOn();
                });
                FadePicture(FadeInOrOut.FadeOut);
                // Bars grow to height 50 here, 100 at step 6 and 200 at step 7, each time starting
                // from their current state.
                SizeUpGradation(50f);
                break;
            case 6:
                pictuerAlpha.SetOnFinished(() =>
                {
                    SetPicture(sprite[4]);
                    FadePicture(FadeInOrOut.FadeIn);
                    trigger.ColliderOn();
                });
                FadePicture(FadeInOrOut.FadeOut);
                SizeUpGradation(100f);
                break;
            case 7:
                //⑤ステージ1に飛ぶ
                pictuerAlpha.SetOnFinished(() =>
                {
                    GoToStage1();
                });
                FadePicture(FadeInOrOut.FadeOut);
                SizeUpGradation(200f);
                break;
        }
        // Incremented after the switch so the next tap runs the following case; it keeps rising
        // even for values that have no case.
        counter++;
    }

    private void SetLabelOnFinished(FadeAction _action, FadeInOrOut _switch)
    {
        labelAlpha.SetOnFinished(() =>
        {
            if (_action != null)
            {
                _action(_switch);
            }
        });
    }

    private void SetPicture(Sprite _sprite)
    {
        picture.sprite2D = _sprite;
        picture.MakePixelPerfect();
    }

    private void ReSetOnFinished()
    {
        labelAlpha.SetOnFinished(() =>
        {
            trigger.ColliderOn();
        });
        pictuerAlpha.SetOnFinished(() =>
        {
            trigger.ColliderOn();
        });
    }


    //イベントに付いているやつ
    private void FadePicture(FadeInOrOut _switch)
    {
        Debug.Log("画像がきりかわるでええええええええええええ");
        if (_switch == FadeInOrOut.FadeIn)
        {
            // Forward counts as fading in and reverse as fading out, so the tweens' own from and
            // to values decide the visible alpha.
            pictuerAlpha.PlayForward();
        }
        else if (_switch == FadeInOrOut.FadeOut)
        {
            pictuerAlpha.PlayReverse();
        }
    }

    //イベントに付いているやつ
    private void FadeLabel(FadeInOrOut _switch)
    {
        Debug.Log("ラベルがきりかわるでええええええええええええ");
        if (_switch == FadeInOrOut.FadeIn)
        {
            labelAlpha.PlayForward();
        }
        else if (_switch == FadeInOrOut.FadeOut)
        {
            labelAlpha.PlayReverse();
        }
    }


    private void SizeUpGradation(float _sizeY)
    {
        blackScale.ForEach((t) =>
        {
            // Starts from the current scale and changes only the y of the target, so x and z keep
            // the values already stored in to.
            t.from = t.transform.localScale;
            t.to.y = _sizeY;
            t.ResetToBeginning();
            t.PlayForward();
        });
        MoveGradation(_sizeY);
    }

    private void MoveGradation(float _value)
    {
        Vector3 _vector1 = gradationTween[0].transform.localPosition;
        Vector3 _vector2 = gradationTween[1].transform.localPosition;

        gradationTween[0].from = _vector1;
        // The two gradations move apart from where they are now, the first down and the second up
        // by the same amount, e.g. 50 moves one from y 300 to 250 and the other from y -300 to
        // -250.
        gradationTween[0].to = _vector1 - Vector3.up * _value;

        gradationTween[1].from = _vector2;
        gradationTween[1].to = _vector2 + Vector3.up * _value;
        gradationTween.ForEach((t)=>
        {
            t.ResetToBeginning();
            t.PlayForward();
        });
    }

    private void SetSerif(string _text)
    {
        label.text = _text;
    }

    private void GoToStage1()
    {
        FadeManager.Instance.LoadLevel("Stage01", 1f, 1f);
        // The flag is written only once; later runs leave the stored value alone.
        if(PlayerPrefs.HasKey("一度OPみてるぅ") == false)
        {
            PlayerPrefs.SetInt("一度OPみてるぅ", 1);        
        }
    }
    public void SkipButton()
    {

        // Disabling the trigger first keeps a tap made while the level fades from starting another
        // step.
        trigger.ColliderOff();
        GoToStage1();
    }

}
