// Stage 12: in the book room the box, the sketchbook and the bundle of books (their colliders come on when the
// shutter's tween ends, which calls EndShatterOpen), the books' place and the film in the normal corridor, and the
// close-ups: the box, its letter keypad (Off01 … Off09: S A C / Q Y U / B D O), the open box and the items'.
// The lever, the books' place and the corridor's left window are `tap GameManager TapLever|TapNCorBook|TapNcorWindowLeft`.
using UnityEngine;

namespace Player.Scenes
{
    public static class Stage12
    {
        public static void Build()
        {
            Stage.Build<GameManager12>(s =>
            {
                GameManager12 gm = (GameManager12)s.Manager;
                TapMessage.On(s.StageObj<BoxCollider2D>("書籍部屋", "ItemBoxSt12").gameObject, gm, "TapBox");
                TapMessage.On(s.StageObj<BoxCollider2D>("書籍部屋", "ItemSketchBook").gameObject, gm, "TapSketchBook");
                TapMessage.On(s.StageObj<BoxCollider2D>("書籍部屋", "ItemBooksSt12").gameObject, gm, "TapBooks");
                s.StageObj("通常廊下", "本", false);
                TapMessage.On(s.StageObj<BoxCollider2D>("通常廊下", "フィルム", false).gameObject, gm, "TapFilm");
                s.StageObj("書籍部屋", "シャッター").GetComponent<Shatter>().shatterObj.SetOnFinished(gm.EndShatterOpen);
                string[] letters = { "S", "A", "C", "Q", "Y", "U", "B", "D", "O" };
                for (int i = 0; i < letters.Length; i++)
                {
                    s.UpObj("AlphaTenkey", "Off0" + (i + 1), true, "Tenkey" + letters[i]);
                }
                s.UpObj("AlphaTenkey", "OkButton", true, "TapOk");
                s.UpObj("ItemBox", "ItemBoxKey", true, "TapUpBox");
                s.UpObj("ItemBooks", "ItemBookBitweenMemo", true, "TapBooksInMemo");
                foreach (string up in new[] { "ItemSketchBook", "ItemMemo", "ItemFilm", "ItemBox_Open" }) s.Up(up);
            });
        }
    }
}
