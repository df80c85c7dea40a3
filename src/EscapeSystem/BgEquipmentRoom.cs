/*
 * Equipment-room tap targets: two fences, the machine, the fence key, two machine lids and the
 * move back to the central corridor. Each method only forwards a fixed tag to the inherited
 * ExecutionEvent, which runs the handler registered under that exact string.
 */
using UnityEngine;

namespace EscapeSystem
{
    public class BgEquipmentRoom : BaseBgMethod
    {
        public BgEquipmentRoom()
        {
        }

        /// <summary>
        /// 設備室柵左
        /// </summary>
        public void EquipmentRoomFenceLeft()
        {
            this.ExecutionEvent("柵左(設備室)");
        }

        /// <summary>
        /// 設備室柵右
        /// </summary>
        public void EquipmentRoomFenceRight()
        {
            this.ExecutionEvent("柵右(設備室)");
        }

        /// <summary>
        /// 設備室機械
        /// </summary>
        public void EquipmentRoomMachine()
        {
            this.ExecutionEvent("機械(設備室)");
        }

        /// <summary>
        /// 設備室柵を開ける鍵
        /// </summary>
        public void EquipmentRoomFenceKey()
        {
            // The key and the fences carry separate tags, so any link between them must come from
            // the handlers.
            this.ExecutionEvent("柵鍵(設備室)");
        }

        /// <summary>
        /// 設備室左機械蓋
        /// </summary>
        public void EquipmentRoomMachineLidLeft()
        {
            this.ExecutionEvent("機械蓋(設備室左)");
        }

        /// <summary>
        /// 設備室右機械蓋
        /// </summary>
        public void EquipmentRoomMachineLidRight()
        {
            this.ExecutionEvent("機械蓋(設備室右)");
        }

        /// <summary>
        /// 中央廊下へ移動
        /// </summary>
        public void CenterCorridorMove()
        {
            this.ExecutionEvent("中央廊下へ移動");
        }
    }
}
