/*
 * Holds one inspector-set placement point and a Transform, and reports the world-space Renderer
 * bounds of that Transform, which must be assigned and carry a Renderer. Unlike
 * AdSpriteBase.Point, this enum has no CUSTOM, so 0 is TOP_LEFT.
 */
using UnityEngine;

/// <summary>
/// 広告セプライトの土台となるオブジェクト
/// </summary>
public class AdSpriteBaseoObj : MonoBehaviour
{
    /// <summary>
    /// 配置場所観点
    /// </summary>
    public enum Point
    {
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
    /// 配置場所
    /// </summary>
    [SerializeField]
    private Point point;

    /// <summary>
    /// オブジェクト
    /// </summary>
    [SerializeField]
    private Transform obj;

    /// <summary>
    /// Boundsを返す
    /// </summary>
    public Bounds RenderBox {
        get { return obj.GetComponent<Renderer>().bounds; }
    }


	void Start () {
	}
}
