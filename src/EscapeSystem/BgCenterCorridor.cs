/*
 * Central-corridor tap targets: the room door handle, its fence, two keys and moves to other
 * rooms. Every method only forwards its fixed tag to the inherited ExecutionEvent, so all
 * behaviour lives in the handlers registered for those tags.
 */
using UnityEngine;

namespace EscapeSystem
{
    public class BgCenterCorridor : BaseBgMethod
    {
        public BgCenterCorridor()
        {
        }

        /// <summary>
        /// 個室の扉
        /// </summary>
        public void DoorRoomHundle()
        {
            this.ExecutionEvent("ハンドル(中央廊下)");
        }

        /// <summary>
        /// 柵
        /// </summary>
        public void FenceDoorRoom()
        {
            this.ExecutionEvent("柵(中央廊下)");
        }

        /// <summary>
        /// 中央廊下の個室の鍵(レバー式)
        /// </summary>
        public void DoorRoomKeyOnLever()
        {
            // The lever key and the door key use different tags, so each needs its own registered
            // handler.
            this.ExecutionEvent("鍵(中央廊下レバー式)");
        }

        /// <summary>
        /// 中央廊下の個室の鍵
        /// </summary>
        public void DoorRoomKeyOnDoor()
        {
            this.ExecutionEvent("鍵(中央廊下ドア)");
        }

        /// <summary>
        /// 設備室へ移動
        /// </summary>
        public void EquipmentRoomMove()
        {
            this.ExecutionEvent("設備室へ移動");
        }

        /// <summary>
        /// リビングへ移動
        /// </summary>
        public void LivingMove()
        {
            this.ExecutionEvent("リビングへ移動");
        }
    }
}
