/*
 * Underground-lab tap targets: screen noise, sleep-device lid, meter, wiring board, memory junk,
 * the wall and the move to the book room. Each method passes one fixed tag to the inherited
 * ExecutionEvent, which runs the matching registered handler or logs when none exists.
 */
using UnityEngine;

namespace EscapeSystem
{
    public class BgLabMethod : BaseBgMethod
    {
        public BgLabMethod()
        {
        }

        /// <summary>
        /// パソコンのアニメ
        /// </summary>
        public void LabTvNoise()
        {
            // Whatever the summary says, the tag that must be registered for this tap is テレビノイズ.
            this.ExecutionEvent("テレビノイズ");
        }

        /// <summary>
        /// 地下研究所機械の蓋
        /// </summary>
        public void LabSleepDeviceLid()
        {
            this.ExecutionEvent("スリープ装置蓋");
        }

        /// <summary>
        /// メーター
        /// </summary>
        public void LabMeter()
        {
            this.ExecutionEvent("メーター");
        }

        /// <summary>
        /// 配線板
        /// </summary>
        public void LabWiringBoard()
        {
            this.ExecutionEvent("配線板");
        }

        /// <summary>
        /// 書籍へ移動
        /// </summary>
        public void BookRoomMove()
        {
            this.ExecutionEvent("書籍へ移動");
        }

        /// <summary>
        /// 地下研究所のメモリー
        /// </summary>
        public void MemoryCrap()
        {
            this.ExecutionEvent("メモリガラクタ");
        }

        /// <summary>
        /// 地下研究所の壁を叩く
        /// </summary>
        public void TapWall()
        {
            this.ExecutionEvent("壁タップ");
        }
    }
}
