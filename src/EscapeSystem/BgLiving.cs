/*
 * Living-room tap targets: two vents, the clock and moves to the central corridor and the
 * entrance. Each target forwards one fixed tag to the inherited ExecutionEvent.
 */
using UnityEngine;
using EscapeSystem;

namespace EscapeSystem
{
    public class BgLiving : BaseBgMethod
    {
        public BgLiving()
        {
        }

        /// <summary>
        /// 左通気口
        /// </summary>
        public void LivingVentLeft()
        {
            this.ExecutionEvent("通気口(リビング左)");
        }

        /// <summary>
        /// 右通気口
        /// </summary>
        public void LivingVentRight()
        {
            this.ExecutionEvent("通気口(リビング右)");
        }

        /// <summary>
        /// リビング時計
        /// </summary>
        public void LivingClock()
        {
            this.ExecutionEvent("時計(リビング)");
        }

        /// <summary>
        /// 中央廊下に戻る
        /// </summary>
        public void CenterCorridorMove()
        {
            // This tag ends in に戻る while the entrance move ends in へ移動, so handlers must be
            // registered under these exact spellings.
            this.ExecutionEvent("中央廊下に戻る");
        }

        /// <summary>
        /// 玄関へ移動
        /// </summary>
        public void EntranceMove()
        {
            this.ExecutionEvent("玄関へ移動");
        }
    }
}
