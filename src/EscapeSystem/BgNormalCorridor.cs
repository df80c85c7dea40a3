/*
 * Ordinary-corridor tap targets: left and right windows, left and right fences and the move to the
 * bedroom. Each method passes its fixed tag to the inherited ExecutionEvent, and a tap with no
 * handler under that tag is only logged.
 */
using UnityEngine;

namespace EscapeSystem
{
    public class BgNormalCorridor : BaseBgMethod
    {
        public BgNormalCorridor()
        {
        }

        /// <summary>
        /// 窓左
        /// </summary>
        public void RoomWindowLeft()
        {
            this.ExecutionEvent("窓(通常廊下左)");
        }

        /// <summary>
        /// 窓右
        /// </summary>
        public void RoomWindowRight()
        {
            this.ExecutionEvent("窓(通常廊下右)");
        }

        /// <summary>
        /// 通常廊下左の柵
        /// </summary>
        public void NCorridorFenceLeft()
        {
            // The 通常廊下 part of the tag keeps these fences distinct from the fence tags of other
            // rooms.
            this.ExecutionEvent("柵(通常廊下左)");
        }

        /// <summary>
        /// 通常廊下右の柵
        /// </summary>
        public void NCorridorFenceRight()
        {
            this.ExecutionEvent("柵(通常廊下右)");
        }

        /// <summary>
        /// 寝室へ移動
        /// </summary>
        public void SleepRoomMove()
        {
            this.ExecutionEvent("寝室へ移動");
        }
    }
}
