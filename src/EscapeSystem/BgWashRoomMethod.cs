/*
 * Washroom tap targets: the pipe, left and right drains, the tap, the toilet and the shower. Each
 * method hands a fixed tag to the inherited ExecutionEvent, which calls the handler registered
 * under that tag.
 */
using UnityEngine;

namespace EscapeSystem
{
    public class BgWashRoomMethod : BaseBgMethod
    {
        public BgWashRoomMethod()
        {
        }

        /// <summary>
        /// 洗面所のパイプ
        /// </summary>
        public void WashRoomPipe()
        {
            this.ExecutionEvent("パイプ(洗面所)");
        }

        /// <summary>
        /// 洗面所左の排水口
        /// </summary>
        public void WashRoomDrainOutletLeft()
        {
            this.ExecutionEvent("排水口(洗面所左)");
        }

        /// <summary>
        /// 洗面所右の排水口
        /// </summary>
        public void WashRoomDrainOutletRight()
        {
            this.ExecutionEvent("排水口(洗面所右)");
        }

        /// <summary>
        /// 洗面所の水道
        /// </summary>
        public void WashRoomWater()
        {
            this.ExecutionEvent("水道(洗面所)");
        }

        /// <summary>
        /// トイレ
        /// </summary>
        public void Toilet()
        {
            // トイレ and シャワー carry no room suffix, unlike the other tags here, so registration must
            // use the bare names.
            this.ExecutionEvent("トイレ");
        }

        /// <summary>
        /// シャワー
        /// </summary>
        public void Shower()
        {
            this.ExecutionEvent("シャワー");
        }
    }
}
