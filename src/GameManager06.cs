/*
 * Runs one puzzle stage. Init looks up the stage's scene objects by name and sets which ones start
 * visible. IFade holds input back through the fade and intro text, and the public Tap methods,
 * wired to scene objects, move the player through items and text lines. Spray and cloth are picked
 * up and combined into a sprayed cloth, which wipes the wall dirt, and the centre fence hides a
 * collectible diary tracked in PlayerPrefs. The handle puzzle records each left or right turn in
 * hundleCheck, and HundleAnimaEnd, called back when a turn animation ends, judges the eleventh
 * turn and starts IStageClear on a match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GameManager06 : BaseGameManager
{

    [SerializeField]
    GameObject tutorial_start;//チュートリアルが終わって初めて通るときのstart

    GameObject spray;
    GameObject cloth;
    GameObject dirt;
    Animator hundleAnima;
    GameObject hundle;
    GameObject wallDirt;
    GameObject leftButton;
    GameObject rightButton;
    GameObject centerFence;
    GameObject devDiary;

    /// <summary>
    /// rightCount and leftCount together hold the handle's quarter-turn position p, from 0 to 3.
    /// rightCount is p and leftCount is (4 - p) mod 4, so each one picks the next animation for its
    /// own button. hundleCount is the number of turns recorded since the last reset.
    /// </summary>
    private int rightCount = 0;
    private int leftCount = 0;
    private int hundleCount = 0;

    bool rightFlg = false;
    bool leftFlg = false;
    bool hundleOkFlg = false;

    /// <summary>
    /// Holds one direction string per turn, indexed by hundleCount; the eleven slots match the
    /// eleven-turn answer checked in HundleAnimaEnd.
    /// </summary>
    string[] hundleCheck = new string[11];

    /// <summary>
    /// Exposed on the inspector context menu so the base cache can be rebuilt from the editor.
    /// </summary>
    [ContextMenu("Cache")]
    void Cache()
    {
        base.Cache();
    }


    protected override IEnumerator Init()
    {
        GetStageGroup.SetLocation("工場");
        GetStageGroup.ActiveStage("地下廊下");
        //オブジェクトを対応させます
        spray = StageGroup.GetStageObject("スプレー");
        cloth = StageGroup.GetStageObject("タオル");
        dirt = UpScreenGroup.GetUpObject("WallDirt");
        hundleAnima = UpScreenGroup.GetUpObject("HundleObj").GetComponent<Animator>();
        // Registers HundleAnimaEnd as the handle animator's end callback, which is what re-shows
        // the arrow buttons and judges the answer after each turn.
        hundleAnima.GetComponent<AddEventDelegate>().AddEvent(HundleAnimaEnd);
        hundle = UpScreenGroup.GetUpObject("HundleObj");
        wallDirt = StageGroup.GetStageObject("壁汚れ");
        leftButton = UpScreenGroup.GetUpObject("HundleButtonLeft");
        rightButton = UpScreenGroup.GetUpObject("HundleButtonRight");
        centerFence = UpScreenGroup.GetUpObject("CenterFenceObj");
        devDiary = UpScreenGroup.GetUpObject("CenterDevDiary1Collection");

        //オブジェクトの配置
        spray.SetActive(true);
        cloth.SetActive(true);
        dirt.SetActive(true);
        wallDirt.SetActive(true);
        leftButton.SetActive(true);
        rightButton.SetActive(true);
        centerFence.SetActive(true);
        // The diary starts hidden; in this stage, UpCenterFence is the only method that shows it.
        devDiary.SetActive(false);
        yield return null;
    }

    protected override IEnumerator IFade()
    {
        // The bottom toolbar is hidden and IsObjColl is set to true before the fade. IEventStrat
        // reverses both only after the intro text has finished.
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = true;
        yield return StartCoroutine(base.IFade());

        // Banners are shown only when an AdManager instance exists, so the stage still runs
        // without one.
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }

        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.IconHide();
        }

        //ここからステージ開始イベント
        yield return StartCoroutine(IEventStrat());


    }

    /// <summary>
    /// ステージ開始のイベント
    /// </summary>
    /// <returns></returns>
    IEnumerator IEventStrat()
    {
        // Waits for the whole intro text to finish before the toolbar comes back and IsObjColl is
        // cleared.
        yield return StartCoroutine(GetStageTextSend("ステージ開始イベント", 0.02f));


        GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = false;

        //ここでゲーム開始できるようにする

        yield return null;

    }

    /// <summary>
    /// ステージクリア
    /// </summary>
    /// <returns></returns>
    IEnumerator IStageClear()
    {
        // The clear text is awaited first; then the toolbar and both close buttons are turned off
        // before the clear event starts.
        yield return StartCoroutine(GetStageTextSend("ステージクリア", 0.02f));
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetTextWindow.IsCloseButtonActive = false;
        GetUpScreen.IsCloseButton = false;
        GetStageClear.EventStart(null);
    }

    protected override void SetText()
    {
    }

    public override void OnStageMoveed()
    {
        base.OnStageMoveed();
    }

    public override void ItemUpScreen(ItemBox itembox)
    {
        // Base handling runs first, then a stage line is queued by item name. Names with no match
        // get only the base behaviour.
        base.ItemUpScreen(itembox);
        if (itembox.ItemName == "アイテム(スプレー)")
        {
            AddToStartStageTextSend("スプレー");
        }

        if (itembox.ItemName == "アイテム(布)02")
        {
            AddToStartStageTextSend("ハンカチにスプレーを使った");
        }

        if (itembox.ItemName == "アイテム(布)")
        {
            AddToStartStageTextSend("ハンカチ");

        }

    }

    public void DarkRoom()
    {
        AddToStartStageTextSend("通常廊下どこでも");
    }

    //スプレーの処理
    public void TapSpray()
    {
        // The item is added and shown close up, and the scene copy is hidden so only the inventory
        // copy remains.
        GetItem.OnItemGet("アイテム(スプレー)", "ItemSpray");
        GetUpScreen.OnUpScreen("ItemSpray");
        spray.SetActive(false);

        AddToStartStageTextSend("スプレー");
    }


    //布の処理
    public void TapCloth()
    {
        GetItem.OnItemGet("アイテム(布)", "ItemCloth");
        GetUpScreen.OnUpScreen("ItemCloth");
        cloth.SetActive(false);

        AddToStartStageTextSend("ハンカチ");
    }

    /// <summary>
    /// TapClothSpray and TapSprayCloth are the two orders of combining spray and cloth. Each checks
    /// through its Session flag that the other item is held and, if so, uses up both items, grants
    /// the sprayed cloth and sets the spray flag. Without the other item, nothing happens.
    /// </summary>
    public void TapClothSpray()
    {
        if(Session.GetBoolean("アイテム(スプレー)"))
        {
            GetItem.ItemUsed("アイテム(スプレー)");
            GetItem.ItemUsed("アイテム(布)");
            GetItem.OnItemGet("アイテム(布)02", "ItemClothOnSpray");//02
            GetUpScreen.SelectUpScreenClose("ItemClothOnSpray");
            GetUpScreen.OnUpScreen("ItemClothOnSpray");
            AddToStartStageTextSend("ハンカチにスプレーを使った");
            Session.SetBoolean("スプレーかけた",true);
        }
    }

    public void TapSprayCloth()
    {
        if (Session.GetBoolean("アイテム(布)"))
        {
            GetItem.ItemUsed("アイテム(スプレー)");
            GetItem.ItemUsed("アイテム(布)");
            GetItem.OnItemGet("アイテム(布)02", "ItemClothOnSpray");//02
            GetUpScreen.SelectUpScreenClose("ItemClothOnSpray");
            GetUpScreen.OnUpScreen("ItemClothOnSpray");
            AddToStartStageTextSend("ハンカチにスプレーを使った");
            Session.SetBoolean("スプレーかけた", true);
        }
    }

    //壁の汚れをタップ
    public void TapWallDirt()
    {
        GetUpScreen.OnUpScreen("Wall");
        AddToStartCommonTextSend("壁の汚れ");
    }

    //壁のタップ
    public void TapDirt()
    {
        // Only the sprayed cloth wipes the wall: it is consumed, and both the close-up dirt and
        // the scene dirt are hidden. Without it, the common dirt line plays again.
        if(Session.GetBoolean("アイテム(布)02"))
        {
            dirt.SetActive(false);
            GetItem.ItemUsed("アイテム(布)02");
            AddToStartStageTextSend("壁を拭いたあと");
            wallDirt.SetActive(false);

        }
        else
        {
            AddToStartCommonTextSend("壁の汚れ");
        }
    }

    //中央の柵「上部」
    public void UCorFenceCenter()
    {
        GetUpScreen.OnUpScreen("FenceCenterWall");
        // The fence is shown again every time this close-up opens, even after UpCenterFence has
        // hidden it.
        centerFence.SetActive(true);
        CommonObj();

    }

    //中央の柵の処理
    public void UpCenterFence()
    {
        // Tapping hides the fence and reveals the diary only while the collection key is unset.
        // PlayerPrefs persists across plays, so once TapDevDiary stores the key, the diary no
        // longer appears.
        centerFence.SetActive(false);

        //コレクション未取得なら表示する
        if(!PlayerPrefs.HasKey("コレクション_06"))
        {
            devDiary.SetActive(true);   
        }

    }

    public void TapDevDiary()
    {
        // Storing the key is what keeps the diary hidden in later plays, before its close-up is
        // shown.
        PlayerPrefs.SetInt("コレクション_06", 1);
        devDiary.SetActive(false);
        GetUpScreen.SelectUpScreenClose("CollectionDiary1");
        GetUpScreen.OnUpScreen("CollectionDiary1");
        AddToStartCommonTextSend("コレクション");
    }

    #region ハンドル

    //ダイアルをタップ
    public void TapHundle()
    {
        // Opening the handle close-up resets the rotation and all three counters, so each attempt
        // starts at position 0 with an empty record. Old hundleCheck entries are overwritten from
        // index 0.
        hundle.transform.rotation = Quaternion.Euler(0, 0, 0);
        leftCount = 0;
        rightCount = 0;
        hundleCount = 0;

        GetUpScreen.OnUpScreen("Hundle");

        AddToStartStageTextSend("ハンドル");
    }

    //左の矢印タップ　0,3,2,1
    public void TapHundleButtonLeft()
    {
        // Only this button is hidden while the turn plays; HundleAnimaEnd shows both again.
        leftButton.SetActive(false);
        // Each case plays the animation for the next position to the left and updates both
        // counters. For example, from the start (leftCount 0), a left turn plays Left1 and sets
        // leftCount 1 and rightCount 3. A right tap then plays Right4 and returns both counters to
        // 0, the start.
        switch (leftCount)
        {
            case 0:
                hundleAnima.Play("Left1");

                leftCount++;
                rightCount = 3;
                hundleCheck[hundleCount] = "左";
                hundleCount++;
                break;
            case 1:
                hundleAnima.Play("Left2");

                leftCount++;
                rightCount = 2;
                hundleCheck[hundleCount] = "左";
                hundleCount++;
                break;
            case 2:
                hundleAnima.Play("Left3");

                leftCount++;
                rightCount = 1;
                hundleCheck[hundleCount] = "左";
                hundleCount++;

                break;
            case 3:
                hundleAnima.Play("Left4");

                leftCount = 0;
                rightCount = 0;
                hundleCheck[hundleCount] = "左";
                hundleCount++;
                break;
        }
    }

    //右の矢印タップ　1,2,3
    public void TapHundleButtonRight()
    {
        rightButton.SetActive(false);
        // This mirrors the left button. For example, two right turns give rightCount 2 and
        // leftCount 2. A left tap then plays Left3 and leaves leftCount 3 and rightCount 1, one
        // quarter-turn right of the start.
        switch (rightCount)
        {
            case 0:
                hundleAnima.Play("Right1");
                rightCount++;
                leftCount = 3;
                hundleCheck[hundleCount] = "右";
                hundleCount++;

                break;
            case 1:
                hundleAnima.Play("Right2");
                rightCount++;
                leftCount = 2;
                hundleCheck[hundleCount] = "右";    
                hundleCount++;
                break;
            case 2:
                hundleAnima.Play("Right3");

                rightCount++;
                leftCount = 1;
                hundleCheck[hundleCount] = "右";
                hundleCount++;
                break;
            case 3:
                hundleAnima.Play("Right4");
                rightCount = 0;
                leftCount = 0;
                hundleCheck[hundleCount] = "右";
                hundleCount++;

                break;
        }

    }

    //右右右右左左左右右右右

    /// <summary>
    /// 回転アニメーション終了時の処理
    /// </summary>
    public void HundleAnimaEnd()
    {
        // Both arrows come back after every turn, and the answer is judged only when the eleventh
        // turn's animation ends, not on the tap itself.
        leftButton.SetActive(true);
        rightButton.SetActive(true);
        //回転が終わったら回数をチェック、11回なら正誤を判定
        if(hundleCount==11)
        {
            // The expected order is four rights, three lefts, then four rights; any other record
            // of eleven turns fails.
            if (hundleCheck[0] == "右" &&
            hundleCheck[1] == "右" &&
            hundleCheck[2] == "右" &&
            hundleCheck[3] == "右" &&
            hundleCheck[4] == "左" &&
            hundleCheck[5] == "左" &&
            hundleCheck[6] == "左" &&
            hundleCheck[7] == "右" &&
            hundleCheck[8] == "右" &&
            hundleCheck[9] == "右" &&
            hundleCheck[10] == "右")
            {
                // The arrow colliders are disabled so no further turns register during the clear
                // sequence.
                leftButton.GetComponent<Collider2D>().enabled = false;
                rightButton.GetComponent<Collider2D>().enabled = false;
                StartCoroutine(IStageClear());
            }
            else
            {
                // A wrong answer returns the handle to its idle animation and clears the counters,
                // so the next eleven turns are judged afresh.
                hundleAnima.Play("待機");
                rightCount = 0;
                leftCount = 0;
                hundleCount = 0;
                rightButton.SetActive(true);
                leftButton.SetActive(true);
                AddToStartCommonTextSend("テンキー入力間違い");
            }
        }



    }

    #endregion

    //共通オブジェクトがアップされた時のみ通ってきます
    public void CommonObj()
    {
        // A shared line for common close-ups; UCorFenceCenter calls it after opening its view.
        AddToStartCommonTextSend("オブジェクトアップ時");
    }

    //廊下エリア5
    public void TapDustFile() 
    {
        AddToStartStageTextSend("ゴミ箱内ヤスリ");

    }
}
