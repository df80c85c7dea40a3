// Stage 17: the film in the central corridor, the puzzle box's close-up (the outline the film shows, the sliding-block
// Pazzle: a 4×4 grid Block0 … Block15, the four coloured boxes that start in Block5, 6, 9, 10 and belong in the corners
// 0, 3, 12, 15, and the opened box), and the central corridor's four levers (up and pulled).
// Taps: `tap ItemFilmRed OnPress` then `flick up|down|left|right` moves a box one cell.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage17
    {
        public static void Build()
        {
            Stage.Build<GameManager17>(s =>
            {
                s.StageObj("中央廊下", "アイテムSt17フィルム");
                s.Up("ItemFilmSt17");

                s.UpObj("ItemPuzzleBaseSt17", "ItemFilmOutLine").AddComponent<UI2DSprite>();
                s.UpObj("ItemPuzzleBaseSt17", "ItemFilmPuzzleOpen", false);
                Pazzle(s.UpObj("ItemPuzzleBaseSt17", "Pazzle"));

                s.Up("CCorLeverSt17");
                foreach (string[] lever in new[]
                {
                    new[] { "CCorLeverCenterTop", "TapUpLeverTop" }, new[] { "CCorLeverCenterRight", "TapUpLeverRight" },
                    new[] { "CCorLeverCenterUnder", "TapUpLeverUnder" }, new[] { "CCorLeverLeft", "TapUpLeverLeft" },
                })
                {
                    s.UpObj("CCorLeverSt17", lever[0], true, lever[1]);
                    s.UpObj("CCorLeverSt17", lever[0] + "_2", false);
                }
            });
        }

        /// <summary>The Pazzle with its blocks and boxes, as its serialized fields hold them; it wakes when the close-up first opens.</summary>
        static void Pazzle(GameObject go)
        {
            GameObject blocks = Obj("Blocks", go);
            List<GameObject> cells = Enumerable.Range(0, 16).Select(i => Obj("Block" + i, blocks)).ToList();
            GameObject boxes = Obj("Boxes", go);
            Pazzle pazzle = go.AddComponent<Pazzle>();
            var list = new List<PazzleBox>();
            foreach (string colour in new[] { "Red", "Green", "Blue", "Yellow" })
            {
                GameObject box = Button("ItemFilm" + colour, boxes);
                box.GetComponent<Collider2D>().enabled = false;
                TweenPosition tween = box.AddComponent<TweenPosition>();
                tween.duration = 0.3f;
                tween.enabled = false;
                list.Add(box.AddComponent<PazzleBox>().Set("pazzleManager", pazzle));
            }
            pazzle.Set("block_flag", Enumerable.Repeat(true, 16).ToList())
                .Set("blockParent", blocks.transform)
                .Set("originBoxParent", boxes.transform)
                .Set("leftSideblock", new List<int> { 0, 4, 8, 12 })
                .Set("rightideblock", new List<int> { 3, 7, 11, 15 })
                .Set("block_list", cells)
                .Set("box_list", list)
                .Set("answerBlocks", new[] { 0, 3, 12, 15 }.Select(i => cells[i].transform).ToList());
        }
    }
}
