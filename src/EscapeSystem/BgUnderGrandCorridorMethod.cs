/*
 * Underground-corridor tap targets: three fences, a keypad and a carpet. Each method forwards one
 * fixed tag to the inherited ExecutionEvent, which looks the tag up among the registered handlers.
 */
using UnityEngine;

namespace EscapeSystem
{
    public class BgUnderGrandCorridorMethod : BaseBgMethod
    {
        public BgUnderGrandCorridorMethod()
        {
        }

        /// <summary>
        /// 地下廊下左の柵
        /// </summary>
        public void FenceCorridorLeft()
        {
            this.ExecutionEvent("柵左(地下廊下)");
        }

        /// <summary>
        /// 地下廊下中の柵
        /// </summary>
        public void FenceCorridorCenter()
        {
            this.ExecutionEvent("柵中(地下廊下)");
        }

        /// <summary>
        /// 地下廊下右の柵
        /// </summary>
        public void FenceCorridorRight()
        {
            this.ExecutionEvent("柵右(地下廊下)");
        }

        /// <summary>
        /// 地下廊下のテンキー
        /// </summary>
        public void CorridorTenKey()
        {
            // Both this keypad and the entrance keypad use テンキー tags, told apart only by the room
            // name in brackets.
            this.ExecutionEvent("テンキー(地下廊下)");
        }

        /// <summary>
        /// 地下廊下の絨毯
        /// </summary>
        public void CorridorCarpet()
        {
            this.ExecutionEvent("絨毯(地下廊下)");
        }
    }
}
