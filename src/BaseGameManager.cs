/*
 * Sets up a game scene, runs the scene's text windows and handles taps on named objects. At
 * startup it gathers the singleton managers and child components, registers named tap events on a
 * child CommonMethod, runs a virtual Init coroutine and then fades the screen in. Most tap
 * handlers start a text sequence through the AddToStart family of methods. Each of those first
 * stops every stored text coroutine, then stores the new enumerator in textsend under its tag and
 * starts it. The uptext table records which tag to replay when a close-up screen closes, and
 * Movecontroller switches the location, the active stage and the bottom toolbar.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using EscapeSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reached through Singleton&lt;BaseGameManager&gt;.Instance, which GameInit also passes to
/// CommonMethod. Subclasses extend it through the virtual Awake, Init, IFade, SetText and On*
/// members.
/// </summary>
public class BaseGameManager : Singleton<BaseGameManager>
{
    #region Preset
    /// <summary>
    /// Start fills this and the next two fields from child components. OnBackGround and the startup
    /// code use them without a null check, so the children must exist.
    /// </summary>
    protected InputEventTrigger input;
    protected BackGroundEffect bgeffect;
    protected StageFade stagefade;

    /// <summary>
    /// Bundles the transform, renderer and both tween components of one object so they can be
    /// handled as a single value.
    /// </summary>
    [System.Serializable] protected struct TweenObj
    {
        public Transform transform;
        public SpriteRenderer render;
        public TweenPosition pos;
        public TweenColor color;
    }
    /// <summary>
    /// Each GetComponent call returns null when the object lacks that component, so a field can be
    /// null if the object does not have every part.
    /// </summary>
    protected TweenObj GetTweenObj(GameObject obj)
    {
        return new TweenObj
        {
            transform = obj.transform,
            render = obj.GetComponent<SpriteRenderer>(),
            pos = obj.GetComponent<TweenPosition>(),
            color = obj.GetComponent<TweenColor>()
        };
    }

    #region Text送信用
    /// <summary>
    /// Maps a text tag to the enumerator last stored for it. StartSendMethod hands that same object
    /// to StartCoroutine again, so it continues from the object's current position rather than
    /// building a new sequence.
    /// </summary>
    protected Dictionary<string, IEnumerator> textsend = new Dictionary<string, IEnumerator>();
    /// <summary>
    /// Maps "Up" plus an object name to the tag that OnUpScreenClose replays. Tags from the
    /// common-text methods are stored with "_common" appended so they can be told apart later.
    /// </summary>
    protected Dictionary<string, string> uptext = new Dictionary<string, string>();

    /// <summary>
    /// ゲーム内テキストをテキスト管理から取得
    /// </summary>
    /// <param name="data"></param>
    /// <param name="sendtime"></param>
    /// <param name="isend_uicoll"></param>
    /// <param name="is_closebutton"></param>
    /// <param name="startmetod"></param>
    /// <param name="endmetod"></param>
    /// <returns></returns>
    protected IEnumerator GetStageTextSend(List<TextData.Data.Content.Line> data, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
       
        // Only builds the enumerator from TextWindow.TextSend and does not start it. The caller
        // decides when StartCoroutine runs it.
        return GetTextWindow.TextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod);
    }

    protected IEnumerator GetStageTextSend(string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        // The stage text source is looked up by tag alone, and the lines found are passed to the
        // list overload above.
        var data = GetStageText.GetText(texttag);
        return GetStageTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod);
    }

    /// <summary>
    /// 共通テキストをテキスト管理から取得
    /// </summary>
    /// <param name="data"></param>
    /// <param name="sendtime"></param>
    /// <param name="isend_uicoll"></param>
    /// <param name="is_closebutton"></param>
    /// <param name="startmetod"></param>
    /// <param name="endmetod"></param>
    /// <returns></returns>
    protected IEnumerator GetCommonTextSend(List<TextData.Data.Content.Line> data, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        
        // This does the same as the stage list overload. Only the string overloads differ, because
        // they choose which TextData the lines come from.
        return GetTextWindow.TextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod);
    }

    protected IEnumerator GetCommonTextSend(string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        // The common text source is queried with 0 as its first argument, as shown, together with
        // the tag.
        var data = GetCommonText.GetText(0, texttag);
        return GetCommonTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod);
    }

    /// <summary>
    /// TextSend用のメソッドをセット
    /// 既に存在している場合は上書き
    /// </summary>
    /// <param name="texttag"></param>
    /// <param name="sendmethod"></param>
    protected void AddTextSend(string texttag, IEnumerator sendmethod)
    {
        // Adds the enumerator for a new tag. For a known tag it replaces the stored enumerator
        // only when the hash codes differ; with equal hash codes the earlier enumerator stays and
        // is the one that gets started.
        if(!textsend.ContainsKey(texttag))
        {
            textsend.Add(texttag, sendmethod);
        }
        else if (textsend[texttag].GetHashCode() != sendmethod.GetHashCode())
        {
            textsend[texttag] = sendmethod;
        }
    }

    /// <summary>
    /// 指定したTextSendのIEnumeratorを実行
    /// TextSend時は他Textを終了
    /// </summary>
    /// <param name="texttag"></param>
    /// <param name="sendtime"></param>
    /// <param name="isend_uicoll"></param>
    /// <param name="is_closebutton"></param>
    /// <param name="startmetod"></param>
    /// <param name="endmetod"></param>
    protected Coroutine AddToStartStageTextSend(string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        // Stops every stored text coroutine first, so the new text does not run alongside an
        // earlier one started through these methods.
        AllStopSendMethod();
        AddTextSend(texttag, GetStageTextSend(texttag, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
        // Starts whatever AddTextSend left under the tag. The Coroutine is returned so a caller
        // can yield on it until the text ends.
        return StartCoroutine(textsend[texttag]);
    }

    /// <summary>
    /// 指定したTextSendのIEnumeratorを実行
    /// TextSend時は他Textを終了
    /// </summary>
    /// <param name="data"></param>
    /// <param name="texttag"></param>
    /// <param name="sendtime"></param>
    /// <param name="isend_uicoll"></param>
    /// <param name="is_closebutton"></param>
    /// <param name="startmetod"></param>
    /// <param name="endmetod"></param>
    protected Coroutine AddToStartStageTextSend(List<TextData.Data.Content.Line> data, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        // The lines are given directly here, so texttag is used only as the dictionary key.
        AllStopSendMethod();
        AddTextSend(texttag, GetStageTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
        return StartCoroutine(textsend[texttag]);
    }

    /// <summary>
    /// 指定したTextSendのIEnumeratorを実行
    /// TextSend時は他Textを終了
    /// </summary>
    /// <param name="obj_name"></param>
    /// <param name="texttag"></param>
    /// <param name="sendtime"></param>
    /// <param name="isend_uicoll"></param>
    /// <param name="is_closebutton"></param>
    /// <param name="startmetod"></param>
    /// <param name="endmetod"></param>
    protected Coroutine AddToStartStageTextSend(string obj_name, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        AllStopSendMethod();

        // A null or empty obj_name skips the record, and the text is still sent without any replay
        // entry.
        if(!string.IsNullOrEmpty(obj_name))
        {
            // For example, obj_name "WallChar" gives the key "UpWallChar". OnUpScreenClose matches
            // only when it receives that full prefixed name.
            string key = string.Format("Up{0}", obj_name);

            // Adds the key or overwrites it, so the last text sent for an object is the one
            // replayed.
            if (!uptext.ContainsKey(key))
            {
                uptext.Add(key, texttag);
            }
            else
            {
                uptext[key] = texttag;
            }
        }

        // The record above is written before the text starts, even if the tag finds no lines.
        AddTextSend(texttag, GetStageTextSend(texttag, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
        return StartCoroutine(textsend[texttag]);
    }

    /// <summary>
    /// 指定したTextSendのIEnumeratorを実行
    /// TextSend時は他Textを終了
    /// </summary>
    /// <param name="data"></param>
    /// <param name="obj_name"></param>
    /// <param name="texttag"></param>
    /// <param name="sendtime"></param>
    /// <param name="isend_uicoll"></param>
    /// <param name="is_closebutton"></param>
    /// <param name="startmetod"></param>
    /// <param name="endmetod"></param>
    protected Coroutine AddToStartStageTextSend(List<TextData.Data.Content.Line> data, string obj_name, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        // Same flow as the string overload, except that the given lines are sent.
        AllStopSendMethod();

        if (!string.IsNullOrEmpty(obj_name))
        {
            string key = string.Format("Up{0}", obj_name);

            if (!uptext.ContainsKey(key))
            {
                uptext.Add(key, texttag);
            }
            else
            {
                uptext[key] = texttag;
            }
        }

        AddTextSend(texttag, GetStageTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
        return StartCoroutine(textsend[texttag]);
    }

    /// <summary>
    /// 指定したTextSendのIEnumeratorを実行
    /// TextSend時は他Textを終了
    /// </summary>
    /// <param name="texttag"></param>
    /// <param name="sendtime"></param>
    /// <param name="isend_uicoll"></param>
    /// <param name="is_closebutton"></param>
    /// <param name="startmetod"></param>
    /// <param name="endmetod"></param>
    protected Coroutine AddToStartCommonTextSend(string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        // Common-text version: the lines come from GetCommonText, looked up by the same tag.
        AllStopSendMethod();
        AddTextSend(texttag, GetCommonTextSend(texttag, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
        return StartCoroutine(textsend[texttag]);
    }

    /// <summary>
    /// 指定したTextSendのIEnumeratorを実行
    /// TextSend時は他Textを終了
    /// </summary>
    /// <param name="data"></param>
    /// <param name="texttag"></param>
    /// <param name="sendtime"></param>
    /// <param name="isend_uicoll"></param>
    /// <param name="is_closebutton"></param>
    /// <param name="startmetod"></param>
    /// <param name="endmetod"></param>
    protected Coroutine AddToStartCommonTextSend(List<TextData.Data.Content.Line> data, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        // The lines are supplied by the caller, and texttag only names the textsend entry.
        AllStopSendMethod();
        AddTextSend(texttag, GetCommonTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
        return StartCoroutine(textsend[texttag]);
    }

    /// <summary>
    /// 指定したTextSendのIEnumeratorを実行
    /// TextSend時は他Textを終了
    /// </summary>
    /// <param name="obj_name"></param>
    /// <param name="texttag"></param>
    /// <param name="sendtime"></param>
    /// <param name="isend_uicoll"></param>
    /// <param name="is_closebutton"></param>
    /// <param name="startmetod"></param>
    /// <param name="endmetod"></param>
    protected Coroutine AddToStartCommonTextSend(string obj_name, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        AllStopSendMethod();

        // Only a non-empty name is recorded, with the same "Up" prefix as the stage overloads.
        if (!string.IsNullOrEmpty(obj_name))
        {
            string key = string.Format("Up{0}", obj_name);

            if (!uptext.ContainsKey(key))
            {
                // For example, texttag "壁" is stored as "壁_common". OnUpScreenClose strips the
                // suffix and sends the tag again as common text.
                uptext.Add(key, string.Format("{0}_common", texttag));
            }
            else
            {
                uptext[key] = string.Format("{0}_common", texttag);
            }
        }

        // The unsuffixed tag is the textsend key, so stage and common sends with the same tag
        // share one entry.
        AddTextSend(texttag, GetCommonTextSend(texttag, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
        return StartCoroutine(textsend[texttag]);
    }

    /// <summary>
    /// 指定したTextSendのIEnumeratorを実行
    /// TextSend時は他Textを終了
    /// </summary>
    /// <param name="data"></param>
    /// <param name="obj_name"></param>
    /// <param name="texttag"></param>
    /// <param name="sendtime"></param>
    /// <param name="isend_uicoll"></param>
    /// <param name="is_closebutton"></param>
    /// <param name="startmetod"></param>
    /// <param name="endmetod"></param>
    protected Coroutine AddToStartCommonTextSend(List<TextData.Data.Content.Line> data, string obj_name, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, System.Func<IEnumerator> startmetod = null, System.Func<IEnumerator> endmetod = null)
    {
        // Stops the other stored texts before the record and the send, like the other overloads.
        AllStopSendMethod();

        if (!string.IsNullOrEmpty(obj_name))
        {
            string key = string.Format("Up{0}", obj_name);

            if (!uptext.ContainsKey(key))
            {
                // The suffix marks the entry as common text even though the lines were passed in
                // directly.
                uptext.Add(key, string.Format("{0}_common", texttag));
            }
            else
            {
                uptext[key] = string.Format("{0}_common", texttag);
            }
        }

        // On replay, OnUpScreenClose looks the tag up in the common text source again and does not
        // reuse these passed-in lines.
        AddTextSend(texttag, GetCommonTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
        return StartCoroutine(textsend[texttag]);
    }

    /// <summary>
    /// 既に登録済みのTextSendメソッドを開始する
    /// 他のTextSendは停止
    /// </summary>
    /// <param name="texttag"></param>
    protected void StartSendMethod(string texttag)
    {
        // All texts are stopped even when the tag is not registered, so an unknown tag ends up
        // with nothing running.
        AllStopSendMethod();

        // Restarts the stored enumerator without rebuilding it. An enumerator that has already run
        // to its end has no further steps to run.
        if (textsend.ContainsKey(texttag))
        {
            StartCoroutine(textsend[texttag]);
        }
    }

    /// <summary>
    /// Does nothing for an unregistered tag.
    /// </summary>
    protected void StopSendMethod(string texttag)
    {
        // Stops only the coroutine started with this stored enumerator object.
        if (textsend.ContainsKey(texttag))
        {
            StopCoroutine(textsend[texttag]);
        }
    }

    /// <summary>
    /// Entries stay in the dictionary after stopping, so StartSendMethod can start them again
    /// later.
    /// </summary>
    protected void AllStopSendMethod()
    {
        // Calls StopCoroutine on every stored enumerator, whether or not it is currently running.
        textsend.ToList().ForEach(method =>
        {
            StopCoroutine(method.Value);
        });
    }
    #endregion
    #endregion
    #region Property
    /// <summary>
    /// UI管理クラス
    /// </summary>
    public UIManager GetUI { get; private set; }
    /// <summary>
    /// 会話窓管理クラス
    /// </summary>
    public TextWindow GetTextWindow { get; private set; }
    /// <summary>
    /// 共通テキスト管理クラス
    /// </summary>
    public TextData GetCommonText { get; private set; }
    /// <summary>
    /// ゲーム内テキスト管理クラス
    /// </summary>
    public TextData GetStageText { get; private set; }
    /// <summary>
    /// フェード管理クラス
    /// </summary>
    public FadeManager GetFade { get; private set; }
    /// <summary>
    /// アイテム管理クラス
    /// </summary>
    public ItemManager GetItem { get; private set; }
    /// <summary>
    /// ゲーム内ステージ管理クラス
    /// </summary>
    public StageGroup GetStageGroup { get; private set; }
    /// <summary>
    /// ゲーム内拡大イメージ管理クラス
    /// </summary>
    public UpScreenGroup GetUpScreen { get; private set; }
    /// <summary>
    /// ゲーム内ステージクリアーUI管理クラス
    /// </summary>
    public StageClear GetStageClear { get; private set; }

    /// <summary>
    /// Set only by OnApplicationPause, so it reflects the app's pause state rather than an in-game
    /// pause menu.
    /// </summary>
    public bool IsPause { get; protected set; }
    #endregion
    #region Method
    /// <summary>
    /// Empty hook; subclasses override it to add their own Awake work.
    /// </summary>
    protected virtual void Awake()
    {
       
    }   

    /// <summary>
    /// Runs as a coroutine when the scene starts. The order matters: the stage group must be
    /// fetched before bgeffect reads its first group, SetText and GameInit run before the
    /// subclass's Init, and the UI and the fade come last.
    /// </summary>
    IEnumerator Start()
    {
        //ローディングUI表示
        FadeManager.SetActive(true, 1.0f);
        // Shows the loading display, which IFade hides with LoadingStop once setup is done.
        FadeManager.LoadingStart();

        // The next three lookups search this object's children; a missing component leaves the
        // field null.
        input = transform.GetComponentInChildren<InputEventTrigger>();
        stagefade = transform.GetComponentInChildren<StageFade>();
        bgeffect = transform.GetComponentInChildren<BackGroundEffect>();


        // Called before any manager reference is taken.
        SceneManager.Init();

        GetUI = Singleton<UIManager>.Instance;
        GetTextWindow = Singleton<TextWindow>.Instance;
        GetItem = Singleton<ItemManager>.Instance;
        GetCommonText = GameDataExtension.Data.CommonText;
        GetStageText = GameDataExtension.Data.StageText;
        GetFade = Singleton<FadeManager>.Instance;
        GetStageGroup = Singleton<StageGroup>.Instance;
        GetStageGroup.IsObjColl = true;
        // Uses GroupList[0], so the stage group needs at least one group at startup.
        bgeffect.SetPoint(GetStageGroup.GroupList[0].BackGroundSprite);
        GetUpScreen = Singleton<UpScreenGroup>.Instance;
        GetStageClear = Singleton<StageClear>.Instance;

        // Runs the subclass text setup before GameInit registers the tap events.
        SetText();
        GameInit();
        // Waits for the subclass's Init to finish before the UI is initialised.
        yield return StartCoroutine(Init());
        GetUI.Init();
        // The screen fades in only after all setup above is done.
        yield return StartCoroutine(IFade());
    }

    /// <summary>
    /// By default it just waits one frame.
    /// </summary>
    protected virtual IEnumerator Init()
    {
        yield return null;
    }

    /// <summary>
    /// Subclasses that override this should also stop the loading display, since only this default
    /// calls LoadingStop.
    /// </summary>
    protected virtual IEnumerator IFade()
    {
        // Hides the loading display, then brightens the screen over 0.25 as passed to Brightly.
        FadeManager.LoadingStop();
        //画面のフェードアウト
        yield return StartCoroutine(GetFade.Brightly(0.25f));
    }

    /// <summary>
    /// テキストのセットメソッドをコール
    /// </summary>
    protected virtual void SetText()
    {
        
    }

    /// <summary>
    /// Public so it can be called with a target object, for example from an event.
    /// </summary>
    public void ObjActive(GameObject obj)
    {
        obj.SetActive(true);
    }

    public void ObjInActive(GameObject obj)
    {
        obj.SetActive(false);
    }

    /// <summary>
    /// When the manager is destroyed, it clears every Session value, sets the "オープニング" flag to true
    /// and stops the text coroutines.
    /// </summary>
    protected virtual void OnDestroy()
    {
        Session.AllDelete();
        Session.SetBoolean("オープニング", true);

        AllStopSendMethod();
    }

    /// <summary>
    /// Shows a full-screen ad only when the app resumes after a recorded pause, and only if an
    /// AdManager instance exists.
    /// </summary>
    protected virtual void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // A repeated pause report with IsPause already true changes nothing.
            if (!IsPause)
            {
                IsPause = true;
            }
        }
        else if (IsPause)
        {
            IsPause = false;

            if (Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.FullScreenAdShow();
            }
        }
    }

    /// <summary>
    /// ステージ移動関連のメソッド
    /// ステージグループに移動先を渡し、アクティブにしたい移動先のステージタグを渡す
    /// </summary>
    /// <param name="locationname"></param>
    /// <param name="stagetag"></param>
    /// <param name="action"></param>
    private void MoveStage(string locationname, string stagetag, System.Action action = null, System.Action endaction = null)
    {
        
        // Points the stage group at the location first, then activates the stage within it, then
        // resets the toolbar before the fade starts.
        GetStageGroup.SetLocation(locationname);
        GetStageGroup.ActiveStage(stagetag);
        GetUI.GetToolBar.Init();
        GetStageGroup.IsObjColl = true;
        // Waits 1.5 in the transition fade, with action passed into the fade and endaction run
        // after it.
        StartCoroutine(IMoveStage(1.5f, action, endaction));
    }

    /// <summary>
    /// Runs after MoveStage has set IsObjColl to true.
    /// </summary>
    IEnumerator IMoveStage(float wait, System.Action action, System.Action endaction)
    {
        // Waits until TransFade's coroutine ends.
        yield return StartCoroutine(GetFade.TransFade(wait, action, Color.black, 0f));

        // With an endaction, IsObjColl stays as MoveStage left it (true). Without one it is reset
        // to false.
        if(endaction != null)
        {
            endaction();
        }
        else
        {
            GetStageGroup.IsObjColl = false;
        }
    }

    protected void Cache()
    {
        Transform thisT = transform;
    }

    /// <summary>
    /// アイテム取得時に呼ばれるメソッド
    /// アイテムボックスを渡される
    /// </summary>
    /// <param name="itembox"></param>
    public virtual void OnItem(ItemBox itembox)
    {
        // Stores the item's IsActiveFrame in Session under the item's name, so the value can be
        // read by ItemName later.
        Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
    }

    /// <summary>
    /// Item拡大画像表示時にアイテム管理クラスの表示カウントを 0にする
    /// （ 拡大イメージ左右移動の時、元の拡大画像が表示指定されない時があるため、
    /// 　　その時だけは表示カウント ０ でスタートするようにする
    /// この際に共通テキスト等を表示しない様にしているため、表示したい場合はオーバーライドを使用するのがいいでしょう ）
    /// </summary>
    /// <param name="itembox"></param>
    public virtual void ItemUpScreen(ItemBox itembox)
    {
        // Resets the item manager's display count to 0. Overrides that want common text shown must
        // add it themselves.
        GetItem.ItemCountInit();
    }

    /// <summary>
    /// 拡大イメージを閉じた時に呼ばれるメソッド
    /// 拡大イメージが開かれた時のUI名から条件分岐でTextSend
    /// </summary>
    /// <param name="upscreen_name"></param>
    public virtual void OnUpScreenClose(string upscreen_name)
    {
        // Expects the prefixed name, e.g. "UpWallChar". A name with no record does nothing.
        if (uptext.ContainsKey(upscreen_name))
        {
            // Any "_common" in the stored tag selects the common branch.
            bool is_commtext = uptext[upscreen_name].Contains("_common");

            if (is_commtext)
            {
                // Replace removes the suffix, e.g. "壁_common" becomes "壁". Replay uses the default
                // send settings and no obj_name, so the record itself is not rewritten.
                AddToStartCommonTextSend(uptext[upscreen_name].Replace("_common", string.Empty));
            }
            else
            {
                // A stage tag is sent as stored, using the default send settings.
                AddToStartStageTextSend(uptext[upscreen_name]);
            }
        }
    }

    /// <summary>
    /// チュートリアル終了
    /// </summary>
    public virtual void TutorialFinish()
    {
        
    }

    /// <summary>
    /// Swaps which of two objects is active. If both are inactive nothing changes; if both are
    /// active, defaultobj is turned off and newobj stays on.
    /// </summary>
    protected void ActiveChange(GameObject defaultobj, GameObject newobj)
    {
        if (defaultobj.activeSelf)
        {
            defaultobj.SetActive(false);
            newobj.SetActive(true);
        }
        else if (newobj.activeSelf)
        {
            defaultobj.SetActive(true);
            newobj.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the renderer, so two calls restore the original state.
    /// </summary>
    protected void RenderChange(SpriteRenderer sprite)
    {
        sprite.enabled = !sprite.enabled;
    }

    public virtual void OnBackGround()
    {
        // Plays the input trigger's tap effect; input comes from Start.
        input.TapEffect();
    }

    public virtual void EscapeIconClose()
    {

    }
    #endregion

    public virtual void OnStageMoveed()
    {

    }

    /// <summary>
    /// Returns false by default. The bool lets an override report whether it handled a left move.
    /// </summary>
    public virtual bool OnLeftMove()
    {
        return false;
    }

    /// <summary>
    /// Returns false by default, matching OnLeftMove.
    /// </summary>
    public virtual bool OnRightMove()
    {
        return false;
    }

    /// <summary>
    /// Filled in GameInit from a child Variable. Handlers such as WallDoor and SleepLamp read it
    /// without a null check.
    /// </summary>
    public Variable variable { get; private set; }

    protected CommonMethod commonMethod { get; private set; }
  
    /// <summary>
    /// Registers each tap name with its handler. CommonMethod must be a child, because its Init and
    /// SetEvent calls are not null-checked. "棚(寝室)" and "棚上(寝室)" route to the same shelf handler.
    /// </summary>
    private void GameInit()
    {
        //各ステージ一時変数
        variable = transform.GetComponentInChildren<Variable>();
        commonMethod = transform.GetComponentInChildren<CommonMethod>();
        // Gives CommonMethod the manager singleton before any events are registered.
        commonMethod.Init(Singleton<BaseGameManager>.Instance);
        commonMethod.SetEvent("共通オブジェクト", new MethodEvent(CommonObj));
        //バリアブル系（アニメーション再生等）
        commonMethod.SetEvent("テレビノイズ", new MethodEvent(LabTvNoise));
        commonMethod.SetEvent("スリープ装置蓋",new MethodEvent(LabSleepDeviceLid));
        commonMethod.SetEvent("メーター",new MethodEvent(LabMeter));
        commonMethod.SetEvent("配線板", new MethodEvent(LabWiringBoard));
        commonMethod.SetEvent("メモリガラクタ", new MethodEvent(MemoryCrap));
        commonMethod.SetEvent("壁タップ", new MethodEvent(TapWall));
        commonMethod.SetEvent("柵左(地下廊下)", new MethodEvent(FenceCorridorLeft));
        commonMethod.SetEvent("柵中(地下廊下)", new MethodEvent(FenceCorridorCenter));
        commonMethod.SetEvent("柵右(地下廊下)", new MethodEvent(FenceCorridorRight));
        commonMethod.SetEvent("テンキー(地下廊下)", new MethodEvent(CorridorTenKey));
        commonMethod.SetEvent("絨毯(地下廊下)", new MethodEvent(CorridorCarpet));
        commonMethod.SetEvent("ハンドル(中央廊下)", new MethodEvent(DoorRoomHundle));
        commonMethod.SetEvent("柵(中央廊下)", new MethodEvent(FenceDoorRoom));
        commonMethod.SetEvent("鍵(中央廊下レバー式)", new MethodEvent(DoorRoomKeyOnLever));
        commonMethod.SetEvent("鍵(中央廊下ドア)", new MethodEvent(DoorRoomKeyOnDoor));
        commonMethod.SetEvent("設備室へ移動", new MethodEvent(EquipmentRoomMove));
        commonMethod.SetEvent("窓(通常廊下左)", new MethodEvent(RoomWindowLeft));
        commonMethod.SetEvent("窓(通常廊下右)", new MethodEvent(RoomWindowRight));
        commonMethod.SetEvent("柵(通常廊下左)", new MethodEvent(NCorridorFenceLeft));
        commonMethod.SetEvent("柵(通常廊下右)", new MethodEvent(NCorridorFenceRight));
        commonMethod.SetEvent("柵左(設備室)", new MethodEvent(EquipmentRoomFenceLeft));
        commonMethod.SetEvent("柵右(設備室)", new MethodEvent(EquipmentRoomFenceRight));
        commonMethod.SetEvent("機械(設備室)", new MethodEvent(EquipmentRoomMachine));
        commonMethod.SetEvent("柵鍵(設備室)", new MethodEvent(EquipmentRoomFenceKey));
        commonMethod.SetEvent("機械蓋(設備室左)", new MethodEvent(EquipmentRoomMachineLidLeft));
        commonMethod.SetEvent("機械蓋(設備室右)", new MethodEvent(EquipmentRoomMachineLidRight));  
        commonMethod.SetEvent("ゴミ箱(書籍)", new MethodEvent(BookRoomTrashBox));
        commonMethod.SetEvent("引き出し(書籍)", new MethodEvent(BookRoomDeskShelf));
        commonMethod.SetEvent("レバー(書籍)", new MethodEvent(BookRoomLever));
        commonMethod.SetEvent("パイプ(洗面所)", new MethodEvent(WashRoomPipe));
        commonMethod.SetEvent("排水口(洗面所左)", new MethodEvent(WashRoomDrainOutletLeft));
        commonMethod.SetEvent("排水口(洗面所右)", new MethodEvent(WashRoomDrainOutletRight));
        commonMethod.SetEvent("水道(洗面所)", new MethodEvent(WashRoomWater));
        commonMethod.SetEvent("トイレ", new MethodEvent(Toilet));
        commonMethod.SetEvent("シャワー", new MethodEvent(Shower));
        commonMethod.SetEvent("棚(寝室)", new MethodEvent(SleepRoomShelf));
        commonMethod.SetEvent("棚上(寝室)", new MethodEvent(SleepRoomShelf));
        commonMethod.SetEvent("ランプ(寝室)", new MethodEvent(SleepLamp));
        commonMethod.SetEvent("通気口(リビング左)", new MethodEvent(LivingVentLeft));
        commonMethod.SetEvent("通気口(リビング右)", new MethodEvent(LivingVentRight));
        commonMethod.SetEvent("時計(リビング)", new MethodEvent(LivingClock));
        commonMethod.SetEvent("壁扉(玄関)", new MethodEvent(WallDoor));
        commonMethod.SetEvent("壁文字(玄関)", new MethodEvent(WallChar));
        commonMethod.SetEvent("テンキー(玄関)", new MethodEvent(EntranceTenkey));
        commonMethod.SetEvent("絨毯(玄関左)", new MethodEvent(EntranceCarpetLeft));
        commonMethod.SetEvent("絨毯(玄関右)", new MethodEvent(EntranceCarpetRight));
        commonMethod.SetEvent("絵画(玄関左)", new MethodEvent(EntrancePaintingLeft));
        commonMethod.SetEvent("絵画(玄関右)", new MethodEvent(EntrancePaintingRight));
        commonMethod.SetEvent("電話(玄関)", new MethodEvent(EntranceTellephone));
        commonMethod.SetEvent("外ドアタップ", new MethodEvent(TapOutSideDoor));

        ///移動関連
        commonMethod.SetEvent("書籍へ移動", new MethodEvent(() => { Movecontroller("工場_書籍", "書籍部屋"); }));
        // Move events call Movecontroller with a location key and a stage tag. A true third
        // argument shows the bottom toolbar, and otherwise the toolbar is hidden.
        commonMethod.SetEvent("地下研究所へ移動", new MethodEvent(() => { Movecontroller("工場", "地下研究室", true); }));
        commonMethod.SetEvent("設備室へ移動", new MethodEvent(() => { Movecontroller("工場_設備室", "設備室"); }));
        commonMethod.SetEvent("中央廊下へ移動", new MethodEvent(() => { Movecontroller("工場", "中央廊下", true); }));
        commonMethod.SetEvent("中央廊下に戻る", new MethodEvent(() => { Movecontroller("工場", "中央廊下", true); }));
        commonMethod.SetEvent("寝室へ移動", new MethodEvent(() => { Movecontroller("工場_寝室", "寝室"); }));
        commonMethod.SetEvent("廊下へ移動", new MethodEvent(() => { Movecontroller("工場", "通常廊下", true); }));
        commonMethod.SetEvent("リビングへ移動", new MethodEvent(() => { Movecontroller("工場_リビング", "リビング"); }));
        commonMethod.SetEvent("リビングに戻る", new MethodEvent(() => { Movecontroller("工場_リビング", "リビング"); }));
        commonMethod.SetEvent("玄関へ移動", new MethodEvent(() => { Movecontroller("工場_玄関", "玄関"); }));
    }

    private void CommonObj()
    {
        // The shared "共通オブジェクト" event only sends the common text "使わない".
        AddToStartCommonTextSend("使わない");
    }

    private void BookRoomTrashBox()
    {
        AddToStartCommonTextSend("ゴミ箱");
    }

    private void BookRoomLever()
    {
        AddToStartCommonTextSend("レバー");
    }

    protected void TapBookRoomLeverSt12()
    {
        // The lever and the shatter tween both play forward together on the same tap.
        variable.GetLever.PlayForward();
        variable.GetShatter.shatterObj.PlayForward();
    }

    protected void TapBookRoomLeverSt25()
    {
        // Only plays the lever forward. TweenEndLeverSt25 plays it back, and the shutter opens
        // separately through BookRoomShatterSt25.
        variable.GetLever.PlayForward();
    }

    protected void TweenEndLeverSt25()
    {
        // Plays the lever tween backward, returning the lever to where the forward tween started.
        variable.GetLever.PlayReverse();
    }

    protected void BookRoomShatterSt25()
    {
        variable.GetShatter.shatterObjOpen.PlayForward();
    }

    private void BookRoomDeskShelf()
    {
        AddToStartCommonTextSend("引き出し");
    }

    protected void LabTvNoise()
    {
        AddToStartCommonTextSend("テレビ");
    }

    protected void LabSleepDeviceLid()
    {
        AddToStartCommonTextSend("スリープ装置");
    }

    protected void LabMeter()
    {
        AddToStartCommonTextSend("メーター");
    }

    protected void MemoryCrap()
    {
        // Opens the close-up screen named "MemoryCrap", with true passed as OnUpScreen's second
        // argument.
        GetUpScreen.OnUpScreen("MemoryCrap", true);
    }

    private void LabWiringBoard()
    {
        AddToStartCommonTextSend("配電板");
    }

    public void TapWall()
    {
        AddToStartCommonTextSend("壁");
    }

    private void FenceCorridorLeft()
    {
        AddToStartCommonTextSend("通気口（地下廊下）");
    }

    private void FenceCorridorCenter()
    {
        AddToStartCommonTextSend("通気口（地下廊下）");
    }

    private void FenceCorridorRight()
    {
        AddToStartCommonTextSend("通気口（地下廊下）");
    }

    private void CorridorTenKey()
    {
        AddToStartCommonTextSend("テンキーカードキー");
    }

    private void CorridorCarpet()
    {
        AddToStartCommonTextSend("絨毯（地下廊下）");
    }

    private void DoorRoomHundle()
    {
        GetUpScreen.OnUpScreen("Hundle", true);
        // Sends the text after opening the close-up, so the text window starts while the "Hundle"
        // screen is open.
        AddToStartCommonTextSend("オブジェクトアップ時");
    }

    private void FenceDoorRoom()
    {
        AddToStartCommonTextSend("通気口（中央廊下）");
    }

    private void DoorRoomKeyOnLever()
    {
        AddToStartCommonTextSend("中央レバー");
    }

    private void DoorRoomKeyOnDoor()
    {
        // Only logs; this tap has no game effect here.
        Debug.Log("鍵(ドアの多い部屋ドア)");
    }

    private void EquipmentRoomFenceLeft()
    {
        AddToStartCommonTextSend("通気口（設備室）");
    }

    private void EquipmentRoomFenceRight()
    {
        AddToStartCommonTextSend("通気口（設備室）");
    }

    private void EquipmentRoomMachine()
    {
        AddToStartCommonTextSend("機械");
    }

    private void EquipmentRoomFenceKey()
    {
        // Opens the "EquipmentRoomFenceKey" close-up with no text.
        GetUpScreen.OnUpScreen("EquipmentRoomFenceKey", true);
    }

    private void EquipmentRoomMachineLidLeft()
    {
        AddToStartCommonTextSend("樽");
    }

    private void EquipmentRoomMachineLidRight()
    {
        AddToStartCommonTextSend("樽");
    }

    protected void RoomWindowLeft()
    {
        AddToStartCommonTextSend("窓");
    }

    private void RoomWindowRight()
    {
        AddToStartCommonTextSend("窓");
    }    

    private void NCorridorFenceLeft()
    {
        AddToStartCommonTextSend("通気口（廊下）");
    }

    private void NCorridorFenceRight()
    {
        AddToStartCommonTextSend("通気口（廊下）");
    }

    private void WashRoomPipe()
    {
        AddToStartCommonTextSend("パイプ");
    }

    private void WashRoomDrainOutletLeft()
    {
        // Plays the left washroom position tween forward. A second tap replays forward and does
        // not reverse it.
        variable.GetTweenPosCon.GetWashRoom.left.PlayForward();
    }

    protected void WashRoomDrainOutletRight()
    {
        variable.GetTweenPosCon.GetWashRoom.right.PlayForward();
    }

    protected void WashRoomWater()
    {
       AddToStartCommonTextSend("水道");
    }

    public void TapWater()
    {
        // Public tap target that runs the Variable's water action.
        variable.GetWater.WaterAct();
    }

    private void Toilet()
    {
        AddToStartCommonTextSend("トイレ");
    }

    private void Shower()
    {
        AddToStartCommonTextSend("シャワー");
    }

    private void LivingVentLeft()
    {
        AddToStartCommonTextSend("通気口（リビング）");
    }

    private void LivingVentRight()
    {
        AddToStartCommonTextSend("通気口（リビング）");
    }

    private void LivingClock()
    {
        AddToStartCommonTextSend("時計");
    }

    protected void WallDoor()
    {
        // Switches the wall door through the Variable component.
        variable.GetWallDoor.WallDoorChange();
    }

    private void WallChar()
    {
        GetUpScreen.OnUpScreen("WallChar", true);
    }

    private void EntranceTenkey()
    {
        // Only logs; the entrance keypad has no game effect here.
        Debug.Log("テンキー(玄関)");
    }

    private void EntranceCarpetLeft()
    {
        AddToStartCommonTextSend("絨毯（玄関）");
    }

    private void EntranceCarpetRight()
    {
        AddToStartCommonTextSend("絨毯（玄関）");
    }

    protected void EntrancePaintingLeft()
    {
        // Plays the left entrance painting's position tween forward. The right painting uses its
        // own tween below.
        variable.GetTweenPosCon.GetEntrance.left.PlayForward();
    }

    protected void EntrancePaintingRight()
    {
        variable.GetTweenPosCon.GetEntrance.right.PlayForward();
    }

    private void EntranceTellephone()
    {
       AddToStartCommonTextSend("電話");
    }

    private void TapOutSideDoor()
    {
        AddToStartCommonTextSend("外への出口ドア");
    }

    private void SleepRoomShelf()
    {
        AddToStartCommonTextSend("棚上下");
    }

    /// <summary>
    /// Sends the same "棚上下" text as SleepRoomShelf. GameInit registers SleepRoomShelf for both
    /// shelf names.
    /// </summary>
    private void SleepRoomOnShelf()
    {
        AddToStartCommonTextSend("棚上下");
    }

    protected void SleepLamp()
    {
        // Plays the animation state named "動く" on the lamp.
        variable.GetLamp.Play("動く");
    }

    /// <summary>
    /// Sets the location before activating the stage in it, and calls the toolbar's Init before
    /// showing or hiding it, so the show or hide is the last change.
    /// </summary>
    private void Movecontroller(string key, string stagetag, bool toolbar = false)
    {
        GetStageGroup.SetLocation(key);
        GetStageGroup.ActiveStage(stagetag);
        GetUI.GetToolBar.Init();

        // false hides the bottom toolbar and true shows it. For example, "工場_寝室" leaves the
        // toolbar hidden, while "工場" with true shows it.
        if (!toolbar)
        {
            GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        }
        else
        {
            GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
        }
    }   

    protected void BookRoomMove()
    {
        // Goes to the same destination as the "書籍へ移動" event.
        Movecontroller("工場_書籍", "書籍部屋");
    }

    protected void LivingMove()
    {
        Movecontroller("工場_リビング", "リビング");
    }

    protected void EntranceMove()
    {
        Movecontroller("工場_玄関", "玄関");
    }

    protected void CenterCorridorMove()
    {
        // The "中央廊下" stage is entered with the bottom toolbar shown.
        Movecontroller("工場", "中央廊下", true);
    }

    protected void EquipmentRoomMove()
    {
        Movecontroller("工場_設備室", "設備室");
    }

    protected void SleepRoomMove()
    {
        Movecontroller("工場_寝室", "寝室");
    }

    protected void NCorridorMove()
    {
        Movecontroller("工場", "通常廊下", true);
    }

    protected void CorridorMove()
    {
        // Moves to the "地下研究室" stage in "工場" with the toolbar shown, the same as the "地下研究所へ移動"
        // event.
        Movecontroller("工場", "地下研究室", true);
    }

    public void HideUpScreen()
    {
        // Shows the bottom toolbar when a close-up is hidden, reversing the hide used by moves to
        // the separate rooms.
        GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
    }

    /// <summary>
    /// Empty hook; subclasses override it to act on a bool result.
    /// </summary>
    public virtual void ReceiveResult(bool _result)
    {
        
    }

    /// <summary>
    /// Returns true only if all twelve collection entries are stored as COLLECT_CLEAR.GET.
    /// </summary>
    protected bool CheckCollection()
    {
        List<bool> collections = new List<bool>();

        for (int i = 0; i < 12; i++)
        {
            // Keys run from "コレクション_01" to "コレクション_12" because of the two-digit format; e.g. i = 0
            // gives "01". A missing key reads as 0.
            bool is_coll = PlayerPrefs.GetInt("コレクション_" + (i + 1).ToString("00"), 0) == (int)COLLECT_CLEAR.GET;
            collections.Add(is_coll);
        }

        // One false anywhere in the twelve makes the result false.
        return !collections.Contains(false);
    }
}
