// What every stage scene (Stage01 … Stage25) holds: the game manager with its helpers, the factory's rooms and the
// stage UI (text window, tool bar with item boxes, close-ups, clear panel, menu, tutorial). A stage file calls
// Stage.Build<GameManagerNN>(s => { ... }) and adds its own names with the StageScene helpers, e.g.
//   Stage.Build<GameManager01>(s => { s.Up("Cold_Sleep"); s.UpObj("MemoryCrap", "MemoryCrap_alfa", false, "getCrapMemory"); });
// Taps: room objects through `tap GameManager METHOD` or `tap CommonMethod BGMETHOD`; the text window through
// `tap TextWindow OnTextWindowFrame|OnNextText|OnTextWindowClose`; the arrows `tap ToolBar OnLeft|OnRight`; a close-up's
// close button `tap UpScreenGroup OnUpScreenClose`; the boxes `tap ItemBox1`; the tutorial `tap Tutorial`; the clear
// panel's buttons `tap ClearButton|NextButton|RetryButton|HomeButton|StageSelectButton`; the menu `tap Menu OnMenu`.
using System;
using System.Collections.Generic;
using System.Linq;
using EscapeSystem;
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage
    {
        /// <summary>The factory's views (location, tag). A location's views are next to each other, in the order the tool bar's arrows step through them.</summary>
        static readonly string[][] Views =
        {
            new[] { "工場", "地下研究室" }, new[] { "工場", "地下廊下" }, new[] { "工場", "中央廊下" },
            new[] { "工場", "通常廊下" }, new[] { "工場", "洗面所" },
            new[] { "工場_書籍", "書籍部屋" }, new[] { "工場_設備室", "設備室" }, new[] { "工場_寝室", "寝室" },
            new[] { "工場_リビング", "リビング" }, new[] { "工場_玄関", "玄関" },
        };

        /// <summary>The tags each room component fires (its serialized event list, as the editor fills it).</summary>
        static readonly Dictionary<Type, string[]> EventTags = new Dictionary<Type, string[]>
        {
            { typeof(BgCommonObjMethod), new[] { "共通オブジェクト" } },
            { typeof(BgLabMethod), new[] { "テレビノイズ", "スリープ装置蓋", "メーター", "配線板", "書籍へ移動", "メモリガラクタ", "壁タップ" } },
            { typeof(BgUnderGrandCorridorMethod), new[] { "柵左(地下廊下)", "柵中(地下廊下)", "柵右(地下廊下)", "テンキー(地下廊下)", "絨毯(地下廊下)" } },
            { typeof(BgCenterCorridor), new[] { "ハンドル(中央廊下)", "柵(中央廊下)", "鍵(中央廊下レバー式)", "鍵(中央廊下ドア)", "設備室へ移動", "リビングへ移動" } },
            { typeof(BgNormalCorridor), new[] { "窓(通常廊下左)", "窓(通常廊下右)", "柵(通常廊下左)", "柵(通常廊下右)", "寝室へ移動" } },
            { typeof(BgWashRoomMethod), new[] { "パイプ(洗面所)", "排水口(洗面所左)", "排水口(洗面所右)", "水道(洗面所)", "トイレ", "シャワー" } },
            { typeof(BgBookRoom), new[] { "ゴミ箱(書籍)", "引き出し(書籍)", "レバー(書籍)", "地下研究所へ移動" } },
            { typeof(BgEquipmentRoom), new[] { "柵左(設備室)", "柵右(設備室)", "機械(設備室)", "柵鍵(設備室)", "機械蓋(設備室左)", "機械蓋(設備室右)", "中央廊下へ移動" } },
            { typeof(BgBedRoom), new[] { "棚(寝室)", "棚上(寝室)", "ランプ(寝室)", "廊下へ移動" } },
            { typeof(BgLiving), new[] { "通気口(リビング左)", "通気口(リビング右)", "時計(リビング)", "中央廊下に戻る", "玄関へ移動" } },
            { typeof(BgEntrance), new[] { "壁扉(玄関)", "壁文字(玄関)", "テンキー(玄関)", "絨毯(玄関左)", "絨毯(玄関右)", "絵画(玄関左)", "絵画(玄関右)", "電話(玄関)", "外ドアタップ", "リビングに戻る" } },
        };

        /// <summary>Builds a stage scene with the manager T; the stage's own list runs last.</summary>
        public static StageScene Build<T>(Action<StageScene> stage = null) where T : BaseGameManager
        {
            Persistent.Ensure();
            var s = new StageScene();
            Rooms(s);
            UI(s);
            Manager<T>(s);
            if (stage != null) stage(s);
            foreach (StageEventGroup group in s.Groups) group.Init();   // each room's object list, as the editor fills it
            return s;
        }

        /// <summary>StageGroup with the ObjColl blocker and a StageEventGroup per view, and the room objects Variable looks up.</summary>
        static void Rooms(StageScene s)
        {
            GameObject root = Obj("StageGroup");
            Button("ObjColl", root).tag = "ObjColl";
            foreach (string[] view in Views)
            {
                GameObject room = Obj(view[1], root, false);
                GameObject bg = Obj("BackGround", room);
                bg.tag = "BackGround";
                bg.AddComponent<SpriteRenderer>();
                s.Groups.Add(room.AddComponent<StageEventGroup>().Set("_location", view[0]).Set("_tag", view[1]).Set("background", bg.transform));
                s.RoomObjs[view[1]] = room;
            }
            root.AddComponent<StageGroup>().Set("grouplist", s.Groups);

            s.StageObj<MachineDoor>("地下研究室", "機械").machineDoor = Obj("機械_扉", s.StageObj("地下研究室", "機械"), false);
            HallwayWindow window = s.StageObj<HallwayWindow>("通常廊下", "通常廊下_窓左");
            window.hallWindowOpen = Obj("窓開", window.gameObject, false);
            window.hallWindowClose = Obj("窓閉", window.gameObject);
            s.StageObj<Water>("洗面所", "水道").tapWaters = new List<GameObject> { Obj("水", s.StageObj("洗面所", "水道"), false) };
            s.StageObj<TweenRotation>("書籍部屋", "レバー").enabled = false;
            Shatter shutter = s.StageObj<Shatter>("書籍部屋", "シャッター");
            shutter.shatterObj = Obj<TweenPosition>("シャッター_閉", shutter.gameObject);
            shutter.shatterObjOpen = Obj<TweenPosition>("シャッター_開", shutter.gameObject);
            shutter.shatterObj.enabled = shutter.shatterObjOpen.enabled = false;
            s.StageObj<Animator>("寝室", "ランプ");
            s.StageObj<WallDoor>("玄関", "壁扉").wallObjs = new List<GameObject> { Obj("壁扉_壁", s.StageObj("玄関", "壁扉")), Obj("壁扉_扉", s.StageObj("玄関", "壁扉"), false) };
            EntranceTenkey tenkey = s.StageObj<EntranceTenkey>("玄関", "玄関_テンキー");
            tenkey.entranceTenkeyOpen = Obj("テンキー開", tenkey.gameObject, false);
            tenkey.entranceTenkeyClose = Obj("テンキー閉", tenkey.gameObject);
            foreach (string name in new[] { "玄関_絵画左", "玄関_絵画右" }) s.StageObj<TweenPosition>("玄関", name).enabled = false;
            foreach (string name in new[] { "洗面所_排水口左", "洗面所_排水口右" }) s.StageObj<TweenPosition>("洗面所", name).enabled = false;
        }

        /// <summary>The text window, the tool bar with the item boxes, the close-ups, the tutorial, the clear panel and the menu.</summary>
        static void UI(StageScene s)
        {
            GameObject uicamera = Obj<Camera>("UICamera").gameObject;
            uicamera.tag = "UICamera";

            GameObject text = Obj("TextWindow");
            GameObject frame = Button("Frame", text, false);
            GameObject close = Button("TextCloseButton", frame, false);
            Obj<UILabel>("Label", close).text = "閉じる";
            text.AddComponent<TextWindow>()
                .Set("textwindow", frame)
                .Set("textlabel", Obj<UILabel>("Label", frame))
                .Set("closebtn", close)
                .Set("sendbtn", Button("SendButton", frame, false))
                .Set("ui_collbg", Button("UICollBG", text, false))
                .Set("next", Obj("Next", frame, false));

            GameObject ui = Obj("UIManager");
            ToolBar toolbar = Obj<ToolBar>("ToolBar", ui);
            GameObject bottom = Obj("Bottom", toolbar.gameObject);
            toolbar.Set("bottom", bottom).Set("leftarrow", Button("LeftArrow", bottom)).Set("rightarrow", Button("RightArrow", bottom));
            GameObject boxes = Obj("ItemBoxes", toolbar.gameObject);
            for (int i = 1; i <= 8; i++)
            {
                GameObject box = Button("ItemBox" + i, boxes);
                box.AddComponent<ItemBox>()
                    .Set("icon", Obj<UISprite>("Icon", box, false))
                    .Set("frame", Obj("Frame", box, false));
            }
            Obj<ItemManager>("ItemManager").Set("itembox_obj", boxes.transform);

            GameObject up = Obj("UpScreenGroup");
            up.AddComponent<UpScreenGroup>().Set("closebutton", Button("CloseButton", up, false));
            s.UpScreens = up;

            s.Tutorial = Obj<Tutorial>("Tutorial", null, false);
            s.Tutorial.Set("pages", Enumerable.Range(1, 3).Select(i => Obj("Page" + i, s.Tutorial.gameObject, false)).ToList());

            GameObject clear = Obj("StageClear");
            GameObject panel = Obj("ClearPanel", clear, false);
            UI2DSprite clearbutton = Button("ClearButton", panel).AddComponent<UI2DSprite>();
            GameObject joint = Obj("Joint", panel, false);
            StageClear stageclear = clear.AddComponent<StageClear>();
            stageclear.Set("clearobj.obj", panel)
                .Set("clearobj.bg", Obj<UI2DSprite>("ClearBg", panel).gameObject)
                .Set("clearobj.button", clearbutton)
                .Set("bgcoll", Button("ClearBgColl", clear, false))
                .Set("snsicons", new List<GameObject>())
                .Set("jointobj", joint)
                .Set("stagenumber.label", Obj<UILabel>("ClearStageNumber", panel))
                .Set("notice", Obj("Notice", panel, false));
            TapMessage.On(clearbutton.gameObject, stageclear, "OnClear");
            TapMessage.On(Button("NextButton", joint), stageclear, "OnNext");
            TapMessage.On(Button("RetryButton", joint), stageclear, "OnRetry");
            TapMessage.On(Button("HomeButton", joint), stageclear, "OnHome");
            TapMessage.On(Button("StageSelectButton", joint), stageclear, "OnStageSelect");

            GameObject menuroot = Obj("Menu");
            GameObject menuobj = Obj<UISprite>("MenuFrame", menuroot, false).gameObject;
            menuobj.AddComponent<TweenAlpha>().enabled = false;
            menuobj.AddComponent<TweenWidth>().enabled = false;
            menuobj.AddComponent<TweenHeight>().enabled = false;
            GameObject hint = Obj("Hint", menuroot);
            hint.AddComponent<WebViewObject>();
            Menu menu = menuroot.AddComponent<Menu>()
                .Set("menuobj", menuobj)
                .Set("menubgcoll", Button("MenuBgColl", menuroot, false))
                .Set("closebutton", Button("MenuCloseButton", menuobj, false))
                .Set("stage_label", Obj<UILabel>("MenuStageNumber", menuobj))
                .Set("hint", hint.AddComponent<HintWebView>().Set("frame", Obj("HintFrame", hint, false)))
                .Set("tutorial", s.Tutorial)
                .Set("notification", Obj("MenuNotification", menuobj, false));

            ui.AddComponent<UIManager>().Set("toolbar", toolbar).Set("menu", menu);
            StageMenu.Build(s, menu, stageclear);
        }

        /// <summary>The manager object GameManager with its helpers: InputEventTrigger, StageFade, BackGroundEffect, Variable and CommonMethod.</summary>
        static void Manager<T>(StageScene s) where T : BaseGameManager
        {
            GameObject gm = Obj("GameManager");
            Obj<InputEventTrigger>("InputEventTrigger", gm).Set("effect", Obj("TapEffect", gm, false));
            Obj<StageFade>("StageFade", gm).Set("bgfade", Obj<SpriteRenderer>("BgFade", gm, false));
            Obj<BackGroundEffect>("BackGroundEffect", gm);
            GameObject variable = Obj("Variable", gm);
            variable.AddComponent<Variable>();
            Obj<TweenPositionController>("TweenPositionController", variable)
                .Set("entrance.left", s.StageObj("玄関", "玄関_絵画左")).Set("entrance.right", s.StageObj("玄関", "玄関_絵画右"))
                .Set("washRoom.left", s.StageObj("洗面所", "洗面所_排水口左")).Set("washRoom.right", s.StageObj("洗面所", "洗面所_排水口右"));
            GameObject common = Obj("CommonMethod", gm);
            foreach (var bg in EventTags)
            {
                var tags = bg.Value.Select(t => new BaseBgMethod.Options(t)).ToList();
                ((BaseBgMethod)common.AddComponent(bg.Key)).Set("eventtags", tags);
            }
            common.AddComponent<CommonMethod>();
            s.Manager = gm.AddComponent<T>();
        }
    }

    /// <summary>The scene being built, with the helpers a stage's own list uses.</summary>
    public class StageScene
    {
        public BaseGameManager Manager;
        public GameObject UpScreens;
        public Tutorial Tutorial;
        public readonly List<StageEventGroup> Groups = new List<StageEventGroup>();
        public readonly Dictionary<string, GameObject> RoomObjs = new Dictionary<string, GameObject>();

        /// <summary>A room object (with StageObjEvent, so GetStageObject finds it) in the view with that tag; made once.</summary>
        public GameObject StageObj(string room, string name, bool active = true)
        {
            Transform found = RoomObjs[room].transform.Cast<Transform>().FirstOrDefault(t => t.name == name);
            if (found != null) return found.gameObject;
            GameObject go = Obj(name, RoomObjs[room], active);
            go.AddComponent<StageObjEvent>();
            return go;
        }

        /// <summary>A room object with component T (added once).</summary>
        public T StageObj<T>(string room, string name, bool active = true) where T : Component
        {
            return StageObj(room, name, active).Add<T>();
        }

        /// <summary>The close-up "Up" + name, inactive until opened; made once.</summary>
        public GameObject Up(string name)
        {
            Transform found = UpScreens.transform.Cast<Transform>().FirstOrDefault(t => t.name == "Up" + name);
            return found != null ? found.gameObject : Obj("Up" + name, UpScreens, false);
        }

        /// <summary>An object inside the close-up "Up" + up; with tap, a button that sends that method to the manager.</summary>
        public GameObject UpObj(string up, string name, bool active = true, string tap = null)
        {
            GameObject go = tap == null ? Obj(name, Up(up), active) : Button(name, Up(up), active);
            if (tap != null) TapMessage.On(go, Manager, tap);
            return go;
        }

        /// <summary>A UI button (a root object) that sends the method to the manager.</summary>
        public GameObject UiButton(string name, string method, bool active = true)
        {
            GameObject go = Button(name, null, active);
            TapMessage.On(go, Manager, method);
            return go;
        }
    }

    /// <summary>A button's message in the scene: a tap (OnClick) sends the method to the target script, as the button's NGUI wiring does.</summary>
    public class TapMessage : MonoBehaviour
    {
        public MonoBehaviour target;
        public string method;

        public static void On(GameObject button, MonoBehaviour target, string method)
        {
            TapMessage m = button.AddComponent<TapMessage>();
            m.target = target;
            m.method = method;
        }

        void OnClick()
        {
            Engine.Call(target, method);
        }
    }
}
