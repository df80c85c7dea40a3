/*
 * Entrance-hall tap targets: wall door and lettering, keypad, paired carpets and paintings,
 * telephone, outer door and the way back to the living room. Each method forwards one fixed tag to
 * the inherited ExecutionEvent. A tag with no registered handler is only logged, so the tap does
 * nothing until the game registers it.
 */
using UnityEngine;
using EscapeSystem;

namespace EscapeSystem
{
    public class BgEntrance : BaseBgMethod
    {
        public BgEntrance()
        {
        }

        /// <summary>
        /// 玄関壁扉
        /// </summary>
        public void WallDoor()
        {
            this.ExecutionEvent("壁扉(玄関)");
        }

        /// <summary>
        /// 玄関壁文字
        /// </summary>
        public void WallChar()
        {
            this.ExecutionEvent("壁文字(玄関)");
        }

        /// <summary>
        /// テンキー
        /// </summary>
        public void EntranceTenkey()
        {
            this.ExecutionEvent("テンキー(玄関)");
        }

        /// <summary>
        /// 絨毯左
        /// </summary>
        public void EntranceCarpetLeft()
        {
            // Left and right objects have separate tags, so each side can get a different handler.
            this.ExecutionEvent("絨毯(玄関左)");
        }

        /// <summary>
        /// 絨毯右
        /// </summary>
        public void EntranceCarpetRight()
        {
            this.ExecutionEvent("絨毯(玄関右)");
        }

        /// <summary>
        /// 絵画左
        /// </summary>
        public void EntrancePaintingLeft()
        {
            this.ExecutionEvent("絵画(玄関左)");
        }

        /// <summary>
        /// 絵画右
        /// </summary>
        public void EntrancePaintingRight()
        {
            this.ExecutionEvent("絵画(玄関右)");
        }

        /// <summary>
        /// 電話
        /// </summary>
        public void EntranceTellephone()
        {
            this.ExecutionEvent("電話(玄関)");
        }

        /// <summary>
        /// 外ドアタップ
        /// </summary>
        public void TapOutSideDoor()
        {
            this.ExecutionEvent("外ドアタップ");
        }

        /// <summary>
        /// リビングへ戻る
        /// </summary>
        public void LivingMove()
        {
            // This tag ends in に戻る, not へ移動, and a handler registered under any other spelling
            // will not match it.
            this.ExecutionEvent("リビングに戻る");
        }
    }
}
