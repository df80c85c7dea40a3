/*
 * Keeps an ordered list of anchor entries and exposes it to other code; each entry pairs a
 * transform with a placement point. The Init context-menu command rebuilds the list from this
 * object's direct children, sorted by name, and sets each entry's point to TOP. Pointinit needs a
 * tk2dCameraAnchor on the same object. It brings that anchor's transform up to date once, switches
 * the anchor off, then steps through the entries by their point values.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// 広告セプライトの基準を決める
/// </summary>
public class AdSpriteBase : MonoBehaviour
{
    /// <summary>
    /// 配置場所観点
    /// </summary>
    public enum Point
    {
        /// <summary>
        /// CUSTOM is the first member, so it is the value 0 that an entry has when nothing sets its
        /// point.
        /// </summary>
        CUSTOM,
        TOP_LEFT,
        TOP,
        TOP_RIGHT,
        LEFT,
        CENTER,
        RIGHT,
        BOTTOM_LEFT,
        BOTTOM,
        BOTTOM_RIGHT,
    }
    /// <summary>
    /// 基準を送る用の構造体
    /// </summary>
    [System.Serializable]
    public struct BaseObj
    {
        public Point point;

        /// <summary>
        /// オブジェクト
        /// </summary>
        [SerializeField]
        private Transform obj;

        /// <summary>
        /// Boundsを返す
        /// </summary>
        public Bounds RenderBox
        {
            // The entry's obj must be assigned and must carry a Renderer; the Bounds returned are
            // in world space.
            get { return obj.GetComponent<Renderer>().bounds; }
        }

        // コンストラクタ
        public BaseObj( Transform _obj )
        {
            obj = _obj;
            // New entries start at TOP, not at the zero value CUSTOM.
            point = Point.TOP;
        }
    }

    public string basetag;
    
    /// <summary>
    /// 子供オブジェクトの中にある基準オブジェクトのタグを指定しておく
    /// </summary>
    [SerializeField]
    private List<BaseObj> baseobj_list = new List<BaseObj>();
    
    /// <summary>
    /// リスト
    /// </summary>
    public List<BaseObj> BaseObjList {
        // Returns the live list rather than a copy, so changes made by callers change this
        // component's data.
        get { return baseobj_list; }
    }

    /// <summary>
    /// リストの初期化
    /// </summary>
    [ContextMenu("Init")]
    private void Init()
    {
        // リストのクリア
        baseobj_list.Clear();

        // 子供のオブジェクトを全て取得して、リストに加える
        foreach (Transform t in transform.Cast<Transform>().OrderBy(t => t.name)) {
            // Enumerating a Transform yields only its direct children. The list is cleared first,
            // so running Init again rebuilds it rather than adding duplicates; children named b
            // and a end up in the order a, b.
            BaseObj baseobj = new BaseObj( t );
            baseobj_list.Add( baseobj );
        }
    }

    /// <summary>
    /// ForceUpdateTransform runs before the anchor is disabled, so the object keeps the
    /// camera-corrected position. A disabled component no longer receives Unity's per-frame
    /// callbacks, so the anchor stops moving it after this.
    /// </summary>
    public void Pointinit ( Camera adcamera ) {
        
        // アンカーを取得
        tk2dCameraAnchor anchor = this.gameObject.GetComponent<tk2dCameraAnchor>();
        // カメラの位置の更新　ズレ対策
        anchor.ForceUpdateTransform();
        // オフにした後に再度カメラの位置の補正終了
        anchor.enabled = false;
        
        // 基準のオブジェクトの座標を正しい位置に変更
        for ( int i = 0; i < this.baseobj_list.Count; i ++ ) {
            
            // どこにもつけない場合は何もしない
            if ( baseobj_list[i].point == Point.TOP_LEFT ) {
                continue;
            }
            if ( baseobj_list[i].point == Point.TOP ) {
                continue;
            }
            if ( baseobj_list[i].point == Point.TOP_RIGHT ) {
                continue;
            }
            if ( baseobj_list[i].point == Point.LEFT ) {
                continue;
            }
            if ( baseobj_list[i].point == Point.CENTER ) {
                continue;
            }
            if ( baseobj_list[i].point == Point.RIGHT ) {
                continue;
            }
            if ( baseobj_list[i].point == Point.BOTTOM_LEFT ) {
                continue;
            }
            if ( baseobj_list[i].point == Point.BOTTOM ) {
                continue;
            }
            if ( baseobj_list[i].point == Point.BOTTOM_RIGHT ) {
                continue;
            }
        }
    }
}
