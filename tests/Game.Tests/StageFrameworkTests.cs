// A stage scene built by the host's stage builders and played through the game's classes: stage 1 to its
// clear, the text window, moving between rooms, the clear screen's buttons; then items, close-ups and tag routing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EscapeSystem;
using Player;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;
using Line = TextData.Data.Content.Line;

namespace Game.Tests
{
    /// <summary>
    /// Each test begins through Play.Start, which resets the engine, the saved prefs and the
    /// session flags, so no test depends on what another one left behind. Begin below takes stage 1
    /// past its tutorial to the point where the room can be tapped.
    /// </summary>
    public class StageFrameworkTests
    {
        /// <summary>Stage 1 up to the end of its opening text: tutorial start, its three pages, the text closed.</summary>
        static void Begin()
        {
            Play.Start("Stage01");
            // Start deletes the prefs, so the tutorial comes up. The two-second wait lets it
            // appear before TutorialStart is tapped, and Play.Tap fails the test if the host
            // refuses any of these taps.
            Play.Wait(2);
            Play.Tap("TutorialStart");
            // One tap for each of the three tutorial pages named in the summary.
            for (int i = 0; i < 3; i++) Play.Tap("Tutorial");
            Play.Wait(1);
            // close taps the text window's close button and then waits half a second, which leaves
            // the room free for the first tap of each test.
            Do("close");
        }

        [Fact]
        public void Stage1PlaysToItsClearAndNextLoadsStage2()
        {
            Begin();
            Play.Tap("GameManager", "crapTap");          // the box before the machine: empty
            Play.Wait(1);
            // The one-second wait lets the text type out, so Label holds the whole key and not
            // part of it.
            Assert.Equal("メモリー箱空", Label);
            Assert.False(Active("MemoryCrap_alfa"));
            Do("close");
            // crapTap opens a close-up as well as its text, so the close-up is shut before the
            // machine is tapped.
            Play.Tap("UpScreenGroup", "OnUpScreenClose");

            // The order matters. Before the machine is tapped, the box gives メモリー箱空 and
            // MemoryCrap_alfa stays hidden. After the machine, the same crapTap gives メモリー箱 and
            // the memory can be tapped to reach the clear.
            Play.Tap("GameManager", "MachineTap");
            Play.Wait(1);
            Assert.Equal("コールドスリープ", Label);
            Do("close");
            Play.Tap("UpScreenGroup", "OnUpScreenClose");
            Play.Tap("GameManager", "crapTap");
            Play.Wait(1);
            Assert.Equal("メモリー箱", Label);
            Do("close");
            Play.Tap("MemoryCrap_alfa");
            // Cleared reads the clear text and then checks the clear panel, ステージ1_クリア, ステージ2_解放
            // and an empty engine error list.
            Cleared(1);
            Play.Wait(2);
            // The two-second waits give the clear button, and then the next button, time to come
            // in. The clear-screen theory shows that a tap half a second after the clear starts is
            // refused.
            Play.Tap("ClearButton");
            Play.Wait(2);
            Play.Tap("NextButton");
            Play.Wait(1);
            Assert.Equal("Stage02", Application.loadedLevelName);
        }

        [Fact]
        public void TextIsTypedOutAFrameTapShowsTheLineNextAdvancesAndCloseGivesTheRoomBack()
        {
            Begin();
            // Only the fifth argument of each Line, its text, is checked. The two lines go
            // straight to TextSend and not through the stage's text data.
            var lines = new List<Line> { new Line("無", "", "無", "左", "一行目の文"), new Line("無", "", "無", "左", "二行目の文") };
            TextWindow window = TextWindow.Instance;
            // At 0.02 s per character, 0.05 s leaves only part of the first line typed out.
            window.StartCoroutine(window.TextSend(lines, 0.02f));
            Play.Wait(0.05f);
            Assert.NotEqual("一行目の文", Label);
            Assert.NotEmpty(Label);
            // xUnit's StartsWith takes the expected start first, so this checks that the full line
            // begins with what Label shows, so Label is a prefix of it.
            Assert.StartsWith(Label, "一行目の文");
            Assert.False(Active("ToolBar") && Active("Bottom"));
            Assert.True(StageGroup.Instance.IsObjColl);

            // A tap on the frame finishes the typing at once, so the whole line is shown with no
            // wait and the send button appears.
            Play.Tap("TextWindow", "OnTextWindowFrame");
            Assert.Equal("一行目の文", Label);
            Assert.True(window.IsSendButtonActive);
            // The second line is the last one, so the close button is offered after it.
            Play.Tap("TextWindow", "OnNextText");
            Play.Wait(1);
            Assert.Equal("二行目の文", Label);
            Assert.True(window.IsCloseButtonActive);

            // This taps OnTextWindowClose directly, without the half-second wait that Do adds, so
            // the checks below hold right after the tap.
            Play.Tap("TextWindow", "OnTextWindowClose");
            Assert.False(window.IsActive);
            Assert.False(StageGroup.Instance.IsObjColl);
            Assert.True(Active("Bottom"));
        }

        [Fact]
        public void RoomHandlersAndToolBarArrowsChangeTheRoom()
        {
            Begin();
            // Begin leaves stage 1 in its first room, where the left arrow is hidden.
            Assert.Equal("工場の地下研究室", StageGroup.Instance.Location);
            Assert.False(Active("LeftArrow"));
            Play.Tap("ToolBar", "OnRight");
            Assert.Equal("工場の地下廊下", StageGroup.Instance.Location);
            Assert.True(Active("LeftArrow") && Active("RightArrow"));
            Play.Tap("ToolBar", "OnLeft");
            Assert.Equal("工場の地下研究室", StageGroup.Instance.Location);

            Play.Tap("CommonMethod", "BookRoomMove");             // 書籍へ移動: the tool bar goes
            Assert.Equal("工場_書籍の書籍部屋", StageGroup.Instance.Location);
            // Bottom stays hidden in the book room and shows again after NCorMove.
            Assert.False(Active("Bottom"));
            // Only the location after NCorMove is checked, so SleepRoomMove only has to be a tap
            // that the host accepts.
            Play.Tap("CommonMethod", "SleepRoomMove");
            Play.Tap("CommonMethod", "NCorMove");                 // 廊下へ移動 leads to the normal corridor
            Assert.Equal("工場の通常廊下", StageGroup.Instance.Location);
            Assert.True(Active("通常廊下_窓左") && Active("Bottom"));

            Play.Tap("CommonMethod", "TapWall");                  // a room object with a common handler
            Play.Wait(1);
            Assert.Equal("壁", Label);
        }

        [Theory]
        [InlineData("NextButton", "Stage02")]
        [InlineData("RetryButton", "Stage01")]
        [InlineData("HomeButton", "Title")]
        [InlineData("StageSelectButton", "StageSelect")]
        public void ClearScreenButtonsLoadTheirScene(string button, string scene)
        {
            // Nothing is played here. The clear is started directly with
            // StageClear.EventStart(null) two seconds after the stage loads.
            Play.Start("Stage01");
            Play.Wait(2);
            StageClear.Instance.EventStart(null);
            Play.Wait(0.5f);
            // Host.Tap returns a message instead of null when it refuses a tap. Half a second in,
            // the clear button is still fading in.
            Assert.NotNull(Host.Tap("ClearButton"));              // still fading in: not tappable
            Play.Wait(2);
            Play.Tap("ClearButton");
            Play.Wait(2);
            // Two seconds after its tap the clear button is gone, and the button from the data row
            // can be tapped.
            Assert.False(Active("ClearButton"));
            Play.Tap(button);
            Play.Wait(1);
            Assert.Equal(scene, Application.loadedLevelName);
            // Start clears Screen, so exactly two scene lines are printed: the stage load and the
            // load made by the button.
            Assert.Equal(2, Play.Printed.Split('\n').Count(l => l.StartsWith("scene: ")));
        }

        [Fact]
        public void ItemsFillTheFirstEmptyBoxATapSelectsASecondOpensAndUseEmpties()
        {
            Begin();
            ItemManager items = ItemManager.Instance;
            // OnItemGet takes the item name and the close-up it opens. Cold_Sleep is the close-up
            // that the second tap on box 1 brings up.
            items.OnItemGet("鍵", "Cold_Sleep");
            items.OnItemGet("メモ", "Memory_Up");
            Assert.Equal("鍵", Host.Find("ItemBox1").GetComponent<ItemBox>().ItemName);
            Assert.Equal("メモ", Host.Find("ItemBox2").GetComponent<ItemBox>().ItemName);

            // The first tap only selects the item: its session flag 鍵 becomes true and no close-up
            // opens. The second tap on the selected box opens its close-up.
            Play.Tap("ItemBox1");
            Assert.True(Session.GetBoolean("鍵"));
            Assert.False(UpScreenGroup.Instance.IsUp);
            Play.Tap("ItemBox1");
            Assert.Equal("Cold_Sleep", UpScreenGroup.Instance.NowUpScreenName);
            Play.Tap("UpScreenGroup", "OnUpScreenClose");

            // Selecting another box clears the flag of the box selected before it, so only メモ is
            // true afterwards.
            Play.Tap("ItemBox2");
            Assert.False(Session.GetBoolean("鍵"));
            Assert.True(Session.GetBoolean("メモ"));
            // ItemUsed clears both the flag and the box. The next item gained fills box 2 again
            // because it is the first empty box, while box 1 still holds 鍵.
            items.ItemUsed("メモ");
            Assert.False(Session.GetBoolean("メモ"));
            Assert.False(Host.Find("ItemBox2").GetComponent<ItemBox>().IsItem);
            items.OnItemGet("ドライバー", "Memory_Up");
            Assert.Equal("ドライバー", Host.Find("ItemBox2").GetComponent<ItemBox>().ItemName);
        }

        [Fact]
        public void ACloseUpBlocksTheRoomAndClosingItReplaysItsStoredText()
        {
            Begin();
            UpScreenGroup up = UpScreenGroup.Instance;
            // The object that is shown is named Up plus the given name, here UpCold_Sleep.
            up.OnUpScreen("Cold_Sleep", true);
            Assert.True(up.IsUp && Active("UpCold_Sleep") && Active("CloseButton"));
            Assert.True(StageGroup.Instance.IsObjColl);
            Assert.False(Active("Bottom"));

            // The text shown with a close-up (obj_name) is stored under "Up" + name and shown again when it closes.
            MethodInfo send = typeof(BaseGameManager).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(m => m.Name == "AddToStartStageTextSend" && m.GetParameters().Length == 7 && m.GetParameters()[0].ParameterType == typeof(string));
            // Single throws unless exactly one private overload has seven parameters with a string
            // first. Cold_Sleep is passed as the name of the close-up opened above, and コールドスリープ
            // is the key shown again when that close-up closes.
            send.Invoke(BaseGameManager.Instance, new object[] { "Cold_Sleep", "コールドスリープ", 0.02f, false, true, null, null });
            Play.Wait(1);
            Do("close");
            // The label is empty after the close, so the text seen after the close-up shuts is the
            // stored copy and not something left over.
            Assert.Equal(string.Empty, Label);

            Play.Tap("UpScreenGroup", "OnUpScreenClose");
            Play.Wait(1);
            Assert.False(up.IsUp || Active("UpCold_Sleep"));
            Assert.Equal("コールドスリープ", Label);
            Do("close");
            // The room objects are freed and Bottom shows again only after the replayed text is
            // closed.
            Assert.False(StageGroup.Instance.IsObjColl);
            Assert.True(Active("Bottom"));
        }

        [Fact]
        public void CommonMethodRoutesAListedTagAndIgnoresATagNoComponentLists()
        {
            Begin();
            CommonMethod common = Host.Find("CommonMethod").GetComponent<CommonMethod>();
            // A tag that no component lists does nothing: no text window opens and Engine.Errors
            // stays empty.
            common.ExecutionEvent("どこにもないタグ");
            Play.Wait(1);
            Assert.False(TextWindow.Instance.IsActive);
            Assert.Empty(Engine.Errors);

            // メーター is a listed tag, and its handler shows the text with that same key.
            common.ExecutionEvent("メーター");
            Play.Wait(1);
            Assert.Equal("メーター", Label);
        }
    }
}
