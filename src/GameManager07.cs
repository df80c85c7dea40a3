/*
 * Runs the equipment-room stage on the same pattern as GameManager06. Init finds the scene objects
 * by name and sets their starting visibility, IFade holds input through the fade and intro text,
 * and the Tap methods, bound to scene objects, advance an item chain. A straight stick is bent,
 * and the bent stick removes the floor fence to reveal a rusty key. The file turns that key into a
 * clean one, and the clean key at the fence starts IStageClear. A collectible diary is shown at
 * start only while its PlayerPrefs key is unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GameManager07 : BaseGameManager
{

    [SerializeField]
    GameObject tutorial_start;//チュートリアルが終わって初めて通るときのstart

    GameObject centerCorridorFence;
    GameObject rustyKey;

    GameObject stick;
    GameObject sandPeper;


    GameObject devDiary2;


    [ContextMenu("Cache")]
    void Cache()
    {
        base.Cache();
    }


    protected override IEnumerator Init()
    {
        GetStageGroup.SetLocation("工場_設備室");
        GetStageGroup.ActiveStage("設備室");
        //オブジェクトを対応させます
        centerCorridorFence = StageGroup.GetStageObject("柵");
        rustyKey = StageGroup.GetStageObject("アイテム錆びた鍵");
        stick = StageGroup.GetStageObject("棒アイテム");
        sandPeper = UpScreenGroup.GetUpObject("書籍_アイテム_St7伏線");
        devDiary2 = StageGroup.GetStageObject("コレクション日記2");

        //オブジェクトの配置
        centerCorridorFence.SetActive(true);
        // The key stays hidden until TapFloorFence removes the fence in front of it.
        rustyKey.SetActive(false);
        stick.SetActive(true);
        sandPeper.SetActive(true);

        // PlayerPrefs persists across plays, so the diary appears only until TapDevDiary2 stores
        // this key.
        if(!PlayerPrefs.HasKey("コレクション_07"))
        {
            devDiary2.SetActive(true);
        }
        else
        {
            devDiary2.SetActive(false);
        }
        yield return null;
    }

    protected override IEnumerator IFade()
    {
        // The toolbar is hidden and IsObjColl is set to true for the fade and intro; IEventStrat
        // turns both back once the intro text ends.
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = true;
        yield return StartCoroutine(base.IFade());

        // Banners are shown only when an AdManager instance exists.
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
        
        // The clear text finishes before the toolbar and close buttons are turned off and the
        // clear event starts.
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
        // Each item in this stage's chain queues its own line after the base handling; other items
        // get only the base behaviour.
        base.ItemUpScreen(itembox);
        if(itembox.ItemName=="アイテム(棒01)")
        {
            AddToStartStageTextSend("棒UP");
        }

        if (itembox.ItemName == "アイテム(棒02)")
        {
            AddToStartStageTextSend("折り曲げたアップ");
        }

        if (itembox.ItemName == "アイテム(やすり)")
        {
            AddToStartStageTextSend("ヤスリ");
        }

        if (itembox.ItemName == "アイテム(カギ01)")
        {
            AddToStartStageTextSend("錆びた鍵UP");
        }

        if (itembox.ItemName == "アイテム(カギ02)")
        {
            AddToStartStageTextSend("綺麗な鍵UP");
        }
    }

    public void DarkRoom()
    {
        AddToStartStageTextSend("通常廊下どこでも");
    }

    //棒の処理
    public void TapStick()
    {
        GetItem.OnItemGet("アイテム(棒01)", "ItemStick");
        GetUpScreen.OnUpScreen("ItemStick");
        stick.SetActive(false);

        AddToStartStageTextSend("棒");
    }


    /// <summary>
    /// Consumes the straight stick and grants the bent one, shown in its own close-up.
    /// </summary>
    public void TapUpStick()
    {
        GetItem.ItemUsed("アイテム(棒01)");
        GetItem.OnItemGet("アイテム(棒02)", "ItemStickCurved");
        GetUpScreen.SelectUpScreenClose("ItemStickCurved");
        GetUpScreen.OnUpScreen("ItemStickCurved");

        AddToStartStageTextSend("棒を折り曲げたとき");
    }

    public void TapMachineRight()
    {
        GetUpScreen.OnUpScreen("EquipmentRoomMachineLidRight");
    }

    public void TapSand()
    {
        //ヤスリ
        GetItem.OnItemGet("アイテム(やすり)", "ItemSand");
        GetUpScreen.OnUpScreen("ItemSand");
        AddToStartStageTextSend("ヤスリ");
        sandPeper.SetActive(false);
    }


    /// <summary>
    /// Only the bent stick opens the fence. It is used up, the fence is hidden, and the rusty key
    /// is revealed for TapFloorFenceAfter; otherwise a locked line plays.
    /// </summary>
    public void TapFloorFence()
    {
        //棒を持っているとき
        if(Session.GetBoolean("アイテム(棒02)"))
        {
            GetItem.ItemUsed("アイテム(棒02)");
            centerCorridorFence.SetActive(false);
            rustyKey.SetActive(true);
        }
        else//棒持ってないとき
        {
            AddToStartStageTextSend("開かない排水溝");
        }

    }

    public void TapFloorFenceAfter()
    {
        GetItem.OnItemGet("アイテム(カギ01)", "ItemRustyKey");
        GetUpScreen.OnUpScreen("ItemRustyKey");
        rustyKey.SetActive(false);
        
        AddToStartStageTextSend("鍵を拾った時");
    }

    public void TapRustyKey()
    {
        // Needs the file. The sound plays, the rusty key and the file are used up, and the clean
        // key is granted and shown; without the file, nothing happens.
        if(Session.GetBoolean("アイテム(やすり)"))
        {
            AudioController.Play("st7File");
            GetItem.ItemUsed("アイテム(カギ01)");
            GetItem.ItemUsed("アイテム(やすり)");
            GetItem.OnItemGet("アイテム(カギ02)", "ItemCleanKey");
            GetUpScreen.SelectUpScreenClose("ItemCleanKey");
            GetUpScreen.OnUpScreen("ItemCleanKey");

            GetItem.ItemUsed("アイテム(カギ01)");

            AddToStartStageTextSend("鍵にヤスリを使用した時");
        }
    }

    public void TapEquipmentRoomFence()
    {
        GetUpScreen.OnUpScreen("EquipmentRoomFenceKey");
    }

    /// <summary>
    /// Without the clean key, the tap does nothing.
    /// </summary>
    public void TapUpEquipmentFence()
    {
        //アップした柵の鍵を使うと解除
        if(Session.GetBoolean("アイテム(カギ02)"))
        {
            StartCoroutine(IStageClear());
        }
    }

    public void TapEquipmentRoomLeftSide()
    {
        AddToStartStageTextSend("設備室左側タップ");
    }

    /// <summary>
    /// The fence side views go through CommonObj for the shared close-up line.
    /// </summary>
    public void TapFenceLeft()
    {
        GetUpScreen.OnUpScreen("FenceLeftWall");
        CommonObj();
    }

    public void TapFenceRight()
    {
        GetUpScreen.OnUpScreen("FenceRightWall");
        CommonObj();
    }

    //共通オブジェクトがアップされた時のみ通ってきます
    public void CommonObj()
    {
        AddToStartCommonTextSend("オブジェクトアップ時");
    }

    public void TapDustBox()
    {
        GetUpScreen.OnUpScreen("BookRoomTrashBox_St5");
        CommonObj();
    }

    /// <summary>
    /// Stores the collection key so Init hides the diary in later plays, then shows the diary
    /// close-up.
    /// </summary>
    public void TapDevDiary2()
    {
        PlayerPrefs.SetInt("コレクション_07", 1);
        devDiary2.SetActive(false);
        GetUpScreen.SelectUpScreenClose("CollectionDiary1");
        GetUpScreen.OnUpScreen("CollectionDiary1");
        AddToStartCommonTextSend("コレクション");
    }
}
