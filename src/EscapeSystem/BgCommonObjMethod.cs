/*
 * Holds the one tap target shared across backgrounds, forwarding the tag 共通オブジェクト to whatever
 * handler is registered for it.
 */
using UnityEngine;

namespace EscapeSystem
{
    /// <summary>
    /// 共通の背景メソッドをまとめたクラス
    /// 背景ごとにメソッドをまとめたクラスを作ってそっちに作成すること
    /// </summary>
    public class BgCommonObjMethod : BaseBgMethod
    {
        public BgCommonObjMethod()
        {
        }

        /// <summary>
        /// 共通オブジェクト
        /// </summary>
        public void CommonObj()
        {
            this.ExecutionEvent("共通オブジェクト");
        }
    }
}
