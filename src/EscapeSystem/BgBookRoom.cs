/*
 * Book-room tap targets. Each method hands a fixed tag to ExecutionEvent, which calls the handler
 * registered under that exact string, so changing a string here cuts it off from its handler.
 */
using UnityEngine;

namespace EscapeSystem
{
    public class BgBookRoom : BaseBgMethod
    {
        public BgBookRoom()
        {
        }

        /// <summary>
        /// ゴミ箱
        /// </summary>
        public void TrashBox()
        {
            this.ExecutionEvent("ゴミ箱(書籍)");
        }

        /// <summary>
        /// 引き出し
        /// </summary>
        public void DeskShelf()
        {
            this.ExecutionEvent("引き出し(書籍)");
        }

        /// <summary>
        /// レバー
        /// </summary>
        public void Lever()
        {
            this.ExecutionEvent("レバー(書籍)");
        }

        /// <summary>
        /// 地下研究所移動
        /// </summary>
        public void LabMove()
        {
            // Moving to another room is routed like any other tagged event.
            this.ExecutionEvent("地下研究所へ移動");
        }
    }
}
