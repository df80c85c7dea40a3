/*
 * Represents one stage screen identified by a location and a tag. Init collects the StageObjEvent
 * components on children, grandchildren and great-grandchildren, walked in name order, and
 * initialises each once. StageGroup calls Init while it builds its own list. Awake only re-anchors
 * direct children to the main camera, and the cached properties avoid repeated component lookups.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class StageEventGroup : MonoBehaviour 
{
	[SerializeField]
	private string
		_location;
	[SerializeField]
	private string
		_tag;
	
	[HideInInspector]
	[SerializeField]
	private List<StageObjEvent> list = new List<StageObjEvent>();

	// 背景
	[SerializeField]
	private Transform background;
#region キャッシュ用
	private SpriteRenderer background_sprite;

	private GameObject cachegameobj;
	private Transform cachetransform;
#endregion

	[HideInInspector]
	public bool check = false;

	public string Location
	{
		get
		{
			return _location;
		}
	}
	public string Tag
	{
		get
		{
			return _tag;
		}
	}
	public List<StageObjEvent> EventList
	{
		get
		{
			return list;
		}
	}

	public GameObject CacheGameObject
	{
		get
		{
			if (cachegameobj == null) 
				cachegameobj = gameObject;
			return cachegameobj;
		}
	}
	public Transform CacheTransform
	{
		get
		{
			if (cachetransform == null) 
				cachetransform = transform;
			return cachetransform;
		}
	}
	public string ObjName
	{
		get
		{
			return CacheGameObject.name;
		}
	}
	public Transform BackGround
	{
		get
		{
			return background;
		}
	}
	public SpriteRenderer BackGroundSprite
	{
		get
		{
			if (background_sprite == null)
			{
				background_sprite = background.GetComponent<SpriteRenderer>();
			}

			return background_sprite;
		}
	}
	
	[ContextMenu("BackGroundInit")]
	void BackGroundInit()
	{
		// Context-menu action that runs only when no background is assigned. It takes the first
		// direct child, in name order, tagged BackGround.
		if (background == null)
		{
			foreach (Transform obj in CacheTransform.Cast<Transform>().OrderBy(t => t.name))
			{
				if (obj.tag == "BackGround")
				{
					background = obj;
					break;
				}
			}
		}
	}
	
	void Awake ()
	{
		AnchorInit();
	}

	public void Init()
	{
		Transform obj = transform;

		// The list is rebuilt from scratch. The group's own transform and anything deeper than
		// three levels are not scanned.
		list.Clear();
		foreach (Transform first in obj.Cast<Transform>().OrderBy(t => t.name))  // Order By name
		{
			AddList(first);
			foreach (Transform second in first.Cast<Transform>().OrderBy(t => t.name))
			{
				AddList(second);
				foreach (Transform third in second.Cast<Transform>().OrderBy(t => t.name))
				{
					AddList(third);
				}
			}
		}
	}
	
	public void AnchorInit()
	{
		foreach (Transform first in CacheTransform.Cast<Transform>().OrderBy(t => t.name))
		{
			// Only direct children are checked. Each anchor is pinned to the main camera's centre
			// with no pixel offset and refreshed at once.
			tk2dCameraAnchor tk2dAnchor = first.GetComponent<tk2dCameraAnchor>();
			if (tk2dAnchor != null)
			{
				// カメラアンカーの初期化
				tk2dAnchor.AnchorCamera = Camera.main;
				tk2dAnchor.AnchorOffsetPixels = Vector2.zero;
				tk2dAnchor.AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
				tk2dAnchor.ForceUpdateTransform();
			}
		}
	}
	
	void AddList(Transform obj)
	{	// List に追加
		StageObjEvent evnt = obj.GetComponent<StageObjEvent>();
		// The Contains check keeps an event from being initialised or listed twice.
		if (evnt != null && !list.Contains(evnt))
		{
			evnt.Init();
			list.Add(evnt);
		}
	}
}
