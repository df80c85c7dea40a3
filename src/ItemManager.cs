/*
 * Manages a row of item boxes found under one parent transform. New items go into the first empty
 * box, named items are consumed across all boxes, and tap state is coordinated so only one box
 * stays active. previtem remembers the last box passed to ItemActiveCheck and is shared with
 * ItemInit. The box list is built once in Awake, so the other methods act on nothing until Awake
 * has run.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : Singleton<ItemManager>
{
    public enum ItemUpScreen
    {
        ON,
        OFF,
    }
    
    [SerializeField] ItemUpScreen item_upscreen;
    
    List<ItemBox> itembox_list = new List<ItemBox>();

    [SerializeField] Transform itembox_obj;

    public ItemUpScreen ItemUp { get { return item_upscreen; } }

    ItemBox previtem;

    void Awake()
    {
        //アイテムのボックスを名前順のリストに格納。
        foreach(var item in itembox_obj.Cast<Transform>().OrderBy(t => t.name))
        {
            // Sorting uses the default string comparison, so a child named "Box10" lands before
            // "Box2". Children without an ItemBox are skipped, which is why list indexes need not
            // match child indexes.
            var box = item.GetComponent<ItemBox>();
            if (box != null)
            {
                itembox_list.Add(box);
            }
        }
    }

    /// <summary>
    /// 初期化。
    /// </summary>
    public void Init() { }

    public void IsItemColl(bool isactive)
    {
        // Toggles every box's Collider2D so boxes cannot be tapped while it is off; each box must
        // carry a Collider2D.
        itembox_list.ForEach(item => item.GetComponent<Collider2D>().enabled = isactive);
    }

    /// <summary>
    /// アイテムを格納して、アイテムボックスに表示させる。
    /// </summary>
    public void OnItemGet(GameObject obj, GameObject upobj) {
        // Boxes fill in name order; if every box holds an item, or obj is null, the call stores
        // nothing and gives no signal.
        for (int i = 0; i < itembox_list.Count; ++i)
        {
            if (itembox_list[i].IsItem == false && obj != null)
            {
                itembox_list[i].SetItem(obj, upobj);
                return;
            }
        }
    }

    /// <summary>
    /// アイテムを格納して、アイテムボックスに表示させる。
    /// </summary>
    public void OnItemGet(GameObject obj, string upobjname)
    {
        for (int i = 0; i < itembox_list.Count; i++)
        {
            if (itembox_list[i].IsItem == false && obj != null)
            {
                // The up-screen object is looked up only once a free box has been found.
                GameObject upobj = UpScreenGroup.GetUpScreenObj(upobjname);
                itembox_list[i].SetItem(obj, upobj);
                return;
            }
        }
    }

    /// <summary>
    /// (参照)アイテムを取得したときの処理。
    /// </summary>
    public void OnItemGet(string itemname, string upobjname, bool getsound = true)
    {
        // This overload passes a name rather than an object, so there is no null check on the item
        // here.
        for (int i = 0; i < itembox_list.Count; i++)
        {
            if (itembox_list[i].IsItem == false)
            {
                GameObject upobj = UpScreenGroup.GetUpScreenObj(upobjname);
                itembox_list[i].SetItem(itemname, upobj, getsound);
                return;
            }
        }
    }

    /// <summary>
    /// (参照)アイテムを消耗させる。
    /// </summary>
    public void ItemUsed(params string[] itemname)
    {
        for (int i = 0; i < itembox_list.Count; ++i)
        {
            for (int j = 0; j < itemname.Length; ++j)
            {
                // Every match is consumed: two boxes with the same name are both used, and passing
                // the same name twice calls ItemUsed on a box twice.
                if (itembox_list[i].ItemName == itemname[j])
                {
                    itembox_list[i].ItemUsed();
                }
            }
        }
    }

    /// <summary>
    /// (参照)アイテムの消耗を次のフレームで行わせる。
    /// </summary>
    public void ItemUsedToFrame(params string[] itemname)
    {
        for (int i = 0; i < itembox_list.Count; ++i)
        {
            for (int j = 0; j < itemname.Length; ++j)
            {
                if (itembox_list[i].ItemName == itemname[j])
                {
                    itembox_list[i].ItemUsedToFrame();
                }
            }
        }
    }

    /// <summary>
    /// (参照)アイテムの合成をさせるための特殊処理(アイテム消費)。
    /// </summary>
    public void Synthesis(params string[] itemname)
    {
        ItemUsed(itemname);
    }

    /// <summary>
    /// (参照)1つのアイテムのアクティブ化を優先。
    /// </summary>
    public void ItemActiveCheck(ItemBox nowitem)
    {
        // On the first call previtem becomes nowitem and the equality check below returns at once,
        // so a first tap changes nothing else.
        if (previtem == null)
        {
            previtem = nowitem;
        }
        if (previtem == nowitem)
        {
            return;
        }

        for (int i = 0; i < itembox_list.Count; i++)
        {
            //1つ前にタップしたアイテムがアクティブなら初期化
            if (previtem != null && previtem == itembox_list[i])
            {
                // previtem moves to nowitem only when the old box had been tapped at least once;
                // otherwise it stays, and the next tap on another box compares against it again.
                if (previtem != nowitem && previtem.TapCount >= 1)
                {
                    previtem.Init();
                    previtem = nowitem;
                }
            }
            //全てのアクティブを下げる
            Session.SetBoolean(itembox_list[i].ItemName, false);
            // Together with the Session call above this runs for every box, nowitem included, so
            // all Session flags and active frames are cleared whenever a different box is tapped.
            itembox_list[i].IsActiveFrame = false;
        }
    }

    public void ItemInit(ItemBox nowitem)
    {
        // Only the remembered box is reset and forgotten; any other box passed here is ignored.
        if (nowitem == previtem)
        {
            previtem.Init();
            previtem = null;
        }
    }

    /// <summary>
    /// 複数アイテムボックスにタップした時のアイテムの初期化
    /// </summary>
    public void ItemCountInit()
    {
        for (int i = 0; i < itembox_list.Count; ++i)
        {
            // A First box resets after one tap and a Second box only after two, e.g. a Second box
            // with TapCount 1 is left as it is.
            if (itembox_list[i].GetUpCount == ItemBox.UpCount.First)
            {
                if (itembox_list[i].TapCount >= 1)
                {
                    itembox_list[i].Init();
                }
            }
            else if (itembox_list[i].GetUpCount == ItemBox.UpCount.Second)
            {
                if (itembox_list[i].TapCount >= 2)
                {
                    itembox_list[i].Init();
                }
            }
        }
    }

}
