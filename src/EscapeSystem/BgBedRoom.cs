/*
 * Forwards taps on bedroom objects to the handlers the game has registered. Each public method
 * passes one fixed event tag to the inherited ExecutionEvent.
 */
using UnityEngine;

namespace EscapeSystem
{
    public class BgBedRoom : BaseBgMethod
    {
        public BgBedRoom()
        {
        }

        /// <summary>
        /// 個室の棚
        /// </summary>
        public void SleepRoomShelf()
        {
            // The tag must equal the one passed to SetEvent; otherwise ExecutionEvent only logs
            // that no event exists.
            this.ExecutionEvent("棚(寝室)");
        }

        /// <summary>
        /// 寝室の棚上
        /// </summary>
        public void SleepRoomOnShelf()
        {
            this.ExecutionEvent("棚上(寝室)");
        }

        /// <summary>
        /// 個室のランプ
        /// </summary>
        public void SleepLamp()
        {
            this.ExecutionEvent("ランプ(寝室)");
        }

        /// <summary>
        /// 廊下へ移動
        /// </summary>
        public void NCorMove()
        {
            this.ExecutionEvent("廊下へ移動");
        }
    }
}
