/*
 * Keeps the ordered list of StageEventGroup screens and switches which one is visible. Awake finds
 * the ObjColl child, builds a map from location name to list indices, selects a location and
 * re-anchors every group. Init rebuilds the list from the hierarchy but does not rebuild that map.
 * nowobj holds the visible screen, which ActiveStage and _EventGroupActive hide before showing
 * another. The Location property is refreshed to the location and tag joined by "の", and the
 * static wrappers forward to the singleton Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class StageGroup : Singleton<StageGroup> 
{
	[SerializeField]
	private List<StageEventGroup> grouplist = new List<StageEventGroup>();
	/// <summary>
	/// Maps each location name to the grouplist indices that share it, in ascending order.
	/// </summary>
	private Dictionary<string, List<int>> locationlist = new Dictionary<string, List<int>>();



	private string
		locationname;
	private GameObject nowobj;


	#region プロパティ該当のか
	public List<StageEventGroup> GroupList
	{
		get
		{
			return grouplist;
		}
	}
	public static int GroupListCount
	{
		get
		{
			return Instance.grouplist.Count;
		}
	}
	public GameObject ObjColl
	{
		get;
		private set;
	}
	public Dictionary<string, List<int>> LocationList
	{
		get
		{
			return locationlist;
		}
	}
	public bool IsObjColl
	{
		get
		{
			return ObjColl.activeSelf;
		}
		set
		{
			ObjColl.SetActive(value);
		}
	}
	public string Location
	{
		get;
		private set;
	}
	#endregion

	void Awake () 
	{
		foreach (Transform child in transform.Cast<Transform>().OrderBy(t => t.name))
		{
			// Only the first child tagged ObjColl in name order is kept; IsObjColl toggles it.
			if (child.tag == "ObjColl" && ObjColl == null)
				ObjColl = child.gameObject;
		}

		InitLocation();

		AnchorInit();
	}
    //更新
    public void Init()
    {
        Transform obj=transform;

        grouplist.Clear();

        // Uses the same three-level, name-ordered walk as StageEventGroup.Init. Each group found
        // is re-initialised even if it is already listed.
        foreach (Transform first in obj.Cast<Transform>().OrderBy(t=>t.name))  // Order By name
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

	private void AnchorInit()
	{
		for (int i = 0; i < grouplist.Count; ++i)
		{
			grouplist[i].AnchorInit();
		}
	}

	public static void FirstEventGroupActive(int id)
	{
		Instance._FirstEventGroupActive(id);
	}
	public static void EventGroupActive(int id) 
	{
		Instance._EventGroupActive(id);
	}
	
	public static GameObject GetStage(string locationname, string stagetag)
	{
		return Instance._GetStage(locationname, stagetag);
	}
	
	public static GameObject GetStageObject(string objname)
	{
		return Instance._GetStageObject(objname);
	}
	
	public static string StageTag(int id)
	{
		return Instance._StageTag(id);
	}

    void AddList(Transform obj)
    {	// List に追加
        StageEventGroup group = obj.GetComponent<StageEventGroup>();

        if (group != null)
        {
			group.Init();
            if(!grouplist.Contains(group))
                grouplist.Add(group);
        }
    }

	
	#region 場所を参照するマップを作成する
	void InitLocation()
	{
		// Groups keep their order of first appearance. For example, locations A, A, B give {A: [0,
		// 1], B: [2]}.
		List<IGrouping<string, StageEventGroup>> res = grouplist.GroupBy(g => g.Location).ToList();  // 場所の名前毎にグループ化されたID-Listを作る

		foreach (var group in res)
		{
			List<int> value = new List<int>();
			foreach (var child in group)
			{
				value.Add(grouplist.IndexOf(child));
			}
			if (!locationlist.ContainsKey(group.Key))
				locationlist.Add(group.Key, value);
			else
				locationlist[group.Key] = value;
		}
		
		// An empty key selects the first location the dictionary enumerates, without logging.
		SetLocation(string.Empty);
	}
	
	public List<int> GetLocation()
	{
		return locationlist[locationname];
	}
	
	public int GetLocationMaxID()
	{
		// The indices are ascending, so the last entry is the largest; for [0, 1] this returns 1.
		int idxcount = locationlist[locationname].Count;
		return locationlist[locationname][(idxcount - 1)];
	}
	
	public int GetLocationMinID()
	{
		return locationlist[locationname][0];
	}
	
	/// <summary>
	/// id is a position inside the current location's list, not a grouplist index.
	/// </summary>
	public int GetLocationID(int id)
	{
		return locationlist[locationname][id];
	}
	#endregion

	#region 場所を設定る

	public void SetLocation(string key)
	{
		if (!locationlist.ContainsKey(key))
		{
			if (!string.IsNullOrEmpty(key))
			{
				Debug.Log("[" + key + "]そんな場所はないよー！");
			}

			// Falls back to the first key enumerated; with an empty map, locationname stays
			// unchanged.
			foreach (string k in locationlist.Keys)
			{
				locationname = k;
				break;
			}
			return;
		}
		locationname = key;
	}
	#endregion
	
	// 現在のステージのIDを取得
	public int NowStageID()
	{
		for (int i = 0; i < grouplist.Count; ++i)
		{
			if (nowobj != null && nowobj == grouplist[i].CacheGameObject)
			{
				return i;
			}
		}
		// 0 is also returned when nowobj is null or matches no group.
		return 0;
	}

	#region ステージを「使う」か「使わない」かを設定する
	/// <summary>
	/// ステージの有効化
	/// </summary>
	/// <param name="locationkey">ステージ名</param>
	/// <param name="stagetag">ステージのタグ名</param>
	public void ActiveStage(string locationkey, string stagetag)
	{
		if (nowobj != null)
		{
			nowobj.SetActive(false);
		}
		for (int i = 0; i < grouplist.Count; ++i)
		{
			// Every group is set active or inactive. If several match, the last one becomes
			// nowobj; with no match, nowobj keeps the now-hidden previous screen.
			bool kind = grouplist[i].Location == locationkey && grouplist[i].Tag == stagetag;
			grouplist[i].CacheGameObject.SetActive(kind);
			if (kind)
			{
				nowobj = grouplist[i].CacheGameObject;
				locationname = grouplist[i].Location;
				// Called here to refresh Location to this group's location and tag.
				_StageTag(i);
			}
		}
	}
	/// <summary>
	/// ステージの有効化
	/// 場所の名前が違うときにのみ使用すること
	/// </summary>
	/// <param name="stagetag">ステージのタグ名</param>
	public void ActiveStage(string stagetag)
	{
		if (nowobj != null)
		{
			nowobj.SetActive(false);
		}
		for (int i = 0; i < grouplist.Count; ++i)
		{
			// Matches on the tag alone across all locations.
			bool kind = grouplist[i].Tag == stagetag;
			grouplist[i].CacheGameObject.SetActive(kind);
			if (kind)
			{
				nowobj = grouplist[i].CacheGameObject;
				locationname = grouplist[i].Location;
				_StageTag(i);
			}
		}
	}


	/// <summary>
	/// 任意のグループ配下オブジェクトを表示する　（前のは非表示にする）　
	/// </summary>
	/// <param name="id">Identifier.（0～grouplist.count)</param>
	void _EventGroupActive(int id)
	{
		// Requires nowobj to be set, for example by _FirstEventGroupActive or ActiveStage, because
		// it is hidden without a null check.
		nowobj.SetActive(false);
		nowobj = grouplist[id].CacheGameObject;
		nowobj.SetActive(true);

		string loctag = PublicMethod.StringBuild(
			grouplist[id].Location,
			"の",
			grouplist[id].Tag);

		Location = loctag;
	}
	/// <summary>
	/// 任意のグループのオブジェクトを表示する
	/// （ゲーム開始時のみ有効）
	/// </summary>
	/// <param name="id">Identifier.</param>
	void _FirstEventGroupActive(int id)
	{
		foreach (StageEventGroup obj in grouplist)
		{        
			if (obj.CacheGameObject.activeSelf)
			{
				obj.CacheGameObject.SetActive(false);
			}
		}

		// Only the first call activates the requested group. Once nowobj is set, later calls just
		// hide every group.
		if (nowobj == null)
		{
			nowobj = grouplist[id].CacheGameObject;
			nowobj.SetActive(true);
		}
	}
	#endregion

	#region ステージオブジェクトの参照を返す

	GameObject _GetStage(string locationname, string stagetag)
	{
		for (int i = 0; i < grouplist.Count; ++i)
		{
			StageEventGroup stage=grouplist[i];
			if (stage.Location == locationname 
				&& stage.Tag == stagetag)
			{
				return stage.CacheGameObject;
			}
		}
		return null;
	}
 
	GameObject _GetStageObject(string objname)
	{   //ステージオブジェクトの参照を返す
		for (int i = 0; i < grouplist.Count; ++i)
		{
			StageEventGroup stage=grouplist[i];
			for (int j = 0; j < stage.EventList.Count; ++j)
			{
				GameObject obj=stage.EventList[j].CacheGameObject;
				Debug.Log("name------>" + obj.name);
				if (obj.name == objname)
				{
					return obj;
				}
			}
		}
		return null;
	} 
	#endregion

	string _StageTag(int id)
	{   //子オブジェクトのタグを返す
		string tag=string.Empty;
		// An out-of-range id returns a fixed fallback string and leaves Location unchanged.
		if (id < grouplist.Count)
		{
			tag = grouplist[id].Tag;
		}
		else
		{
			tag = "バグです"; //ありえなくない。。。
			return tag;
		}

		string loctag = PublicMethod.StringBuild(
			grouplist[id].Location, 
			"の", 
			grouplist[id].Tag);

		Location=loctag;
		return tag;
	}
}
