/*
 * Routes tagged events to the background-method components on the same GameObject. Init gives each
 * BaseBgMethod component the game manager and stores it by class name. SetEvent and ExecutionEvent
 * then find a stored component whose serialized tag list contains the tag and forward the call to
 * it. Init must run before either, since until then nothing is stored and every call only logs.
 * EditorInit rebuilds a separate list used for editor work.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace EscapeSystem
{
    /// <summary>
    /// 共通の背景メソッドをまとめたクラス
    /// 背景ごとにメソッドをまとめたクラスを作ってそっちに作成すること
    /// </summary>
    public class CommonMethod : MonoBehaviour
    {
        /// <summary>
        /// Serialized but hidden, and rebuilt by EditorInit from the components present.
        /// </summary>
        [HideInInspector,SerializeField]
        public List<EditorOption> editoroptions = new List<EditorOption>();

        /// <summary>
        /// Keyed by class name without the namespace, so EscapeSystem.BgLiving is stored as
        /// BgLiving.
        /// </summary>
        private Dictionary<string, BaseBgMethod> commonmethods = new Dictionary<string, BaseBgMethod>();
        
        public void EditorInit()
        {
            this.editoroptions.Clear();

            var components = this.transform.GetComponents<BaseBgMethod>().ToList();
            components.ForEach(ibgcommon =>
                {
                    var edit = new EditorOption(ibgcommon);
                    if(!this.editoroptions.Contains(edit))
                        this.editoroptions.Add(edit);
                });
        }

        public void Init(BaseGameManager manager)
        {
            var components = this.transform.GetComponents<BaseBgMethod>().ToList();
            components.ForEach(ibgcommon =>
                {
                    ibgcommon.Init(manager);
                    // A second component of the same class still gets the manager but is not
                    // stored, so tags can only be routed to the first one.
                    string name = ibgcommon.GetType().ToString().Replace("EscapeSystem.", string.Empty);
                    if (!this.commonmethods.ContainsKey(name))
                        this.commonmethods.Add(name, ibgcommon);
                });
        }

        /// <summary>
        /// クラスが存在する前提で呼び出すメソッド
        /// どこのクラスに指定したメソッドがあるか探し、イベントを紐づける
        /// </summary>
        /// <param name="eventtag"></param>
        /// <param name="methodevent"></param>
        public void SetEvent(string eventtag, MethodEvent methodevent)
        {
            // Routing uses the component's serialized tag list, not its registered events, so a
            // tag missing from that list is never bound even if the class has a method that fires
            // it.
            var target = this.GetBgMethod(eventtag);
            if (target != null)
                target.SetEvent(eventtag, methodevent);
            else
                Debug.Log("[" + eventtag + "]が定義されてるクラスがないよ！！");
        }

        /// <summary>
        /// クラスが存在する前提で呼び出すメソッド
        /// どこのクラスに指定したメソッドがあるか探し、イベントを紐づける
        /// </summary>
        /// <param name="option"></param>
        public void SetEvent(Option option)
        {
            this.SetEvent(option.eventtag, option.methodevent);
        }

        /// <summary>
        /// クラスが存在する前提で呼び出すメソッド
        /// どこのクラスに指定したメソッドがあるか探し、イベントを紐づける
        /// </summary>
        /// <param name="options"></param>
        public void SetEvent(List<Option> options)
        {
            // Each option is routed on its own, so an unknown tag only logs and the rest are still
            // bound.
            for (int i = 0; i < options.Count; i++)
            {
                this.SetEvent(options[i].eventtag, options[i].methodevent);
            }
        }


        /// <summary>
        /// 指定したイベント名を探しイベントを実行する。
        /// </summary>
        /// <param name="eventtag"></param>
        public void ExecutionEvent(string eventtag)
        {
            // A tag that is listed on a component but was never registered reaches that component
            // and is logged there instead.
            var target = this.GetBgMethod(eventtag);
            if (target != null)
                target.ExecutionEvent(eventtag);
            else
                Debug.Log("[" + eventtag + "]が定義されてるクラスがないよ！！");
        }

        public void ExecutionEvent(Option option)
        {
            this.ExecutionEvent(option.eventtag);
        }

        /// <summary>
        /// 指定したイベント名が定義されているクラスを探す。
        /// </summary>
        /// <param name="eventtag"></param>
        private BaseBgMethod GetBgMethod(string eventtag)
        {
            // Returns the first component in dictionary order whose list holds the tag, so each
            // tag should be listed on only one component.
            foreach (var key in this.commonmethods.Keys)
            {
                var target = this.commonmethods[key].GetEventTags.Where(option => option.tag == eventtag).FirstOrDefault();
                if (target != null)
                    return this.commonmethods[key];
            }

            return null;
        }

        /// <summary>
        /// エディタで操作するための情報
        /// </summary>
        [Serializable]
        public class EditorOption
        {
            /// <summary>
            /// エディタの情報
            /// </summary>
            public EditorOption(BaseBgMethod _basebgmethod)
            {
                this.basebgmethod = _basebgmethod;
                // Uses the same namespace-stripped type name as the keys built in Init.
                this.ClassName = this.basebgmethod.GetType().ToString().Replace("EscapeSystem.", string.Empty);
            }

            /// <summary>
            /// 検証
            /// タスクリストで見やすいように表示するために使用
            /// </summary>
            public string ClassName { get; private set; }

            public BaseBgMethod basebgmethod;
        }
    }

    /// <summary>
    /// イベントを登録するための構造体
    /// </summary>
    public struct Option
    {
        /// <summary>
        /// Pairs a tag with its handler so callers can register many at once through SetEvent with
        /// a list.
        /// </summary>
        public string eventtag;
        public MethodEvent methodevent;

        public Option(string tag, MethodEvent m_event)
        {
            this.eventtag = tag;
            this.methodevent = m_event;
        }
    }
}
