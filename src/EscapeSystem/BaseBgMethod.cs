/*
 * Base for the per-room tap components. It holds the game manager given by Init, a serialized tag
 * list used for routing, and a dictionary of handlers registered at run time. ExecutionEvent calls
 * the handler stored under a tag, so SetEvent must run for that tag first.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace EscapeSystem
{
    public class BaseBgMethod : MonoBehaviour
    {
        /// <summary>
        /// BaseGameGManagerクラスが発行される
        /// </summary>
        protected BaseGameManager manager;

        [SerializeField, HideInInspector]
        private List<Options> eventtags = new List<Options>();
        /// <summary>
        /// CommonMethod reads this list to decide which component owns a tag.
        /// </summary>
        public List<Options> GetEventTags { get { return this.eventtags; } }

        protected Dictionary<string, MethodEvent> events = new Dictionary<string, MethodEvent>();
        
        [Serializable]
        public class Options
        {
            public string tag;
            public bool isdelete;

            public Options(string _tag)
            {
                this.tag = _tag;
            }
        }

        /// <summary>
        /// 上記のクラスを取得する
        /// </summary>
        public void Init(BaseGameManager _manager)
        {
            this.manager = _manager;
        }

        /// <summary>
        /// イベントを登録する。
        /// </summary>
        /// <param name="eventtag"></param>
        /// <param name="methodevent"></param>
        public void SetEvent(string eventtag, MethodEvent methodevent)
        {
            // Registering a tag again replaces its handler instead of throwing or adding a second
            // one.
            if (!this.events.ContainsKey(eventtag))
                this.events.Add(eventtag, methodevent);
            else
                this.events[eventtag] = methodevent;
        }

        /// <summary>
        /// 指定したイベント名を探しイベントを実行する。
        /// </summary>
        /// <param name="eventtag"></param>
        public void ExecutionEvent(string eventtag)
        {
            // A missing tag is only logged, so a tap with no registered handler does nothing.
            if (this.events.ContainsKey(eventtag))
                this.events[eventtag]();
            else
                UnityEngine.Debug.Log(eventtag + "------>イベントがないよ！！！");
        }
    }
}
