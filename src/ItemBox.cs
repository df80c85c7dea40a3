/*
 * One box of the item bar (a child of ItemManager's itembox_obj, with a Collider2D). ItemManager puts an item
 * in it (SetItem) with the close-up that shows the item. A tap (OnClick) selects the box: the other boxes
 * are cleared (ItemManager.ItemActiveCheck), the frame shows and the game manager stores the selection
 * (OnItem: Session[ItemName] = true). The tap that reaches GetUpCount (First: the first tap, Second: the
 * second) also opens the item's close-up and calls the game manager's ItemUpScreen, which starts the count
 * again. ItemUsed empties the box and clears the selection flag.
 */
using System.Collections;
using UnityEngine;

public class ItemBox : MonoBehaviour
{
    public enum UpCount
    {
        First,
        Second,
    }

    [SerializeField] private UISprite icon;
    [SerializeField] private GameObject frame;
    [SerializeField] private UpCount upcount = UpCount.Second;

    private GameObject upobj;

    public string ItemName { get; private set; } = string.Empty;

    public bool IsItem { get; private set; }

    public int TapCount { get; private set; }

    public UpCount GetUpCount
    {
        get
        {
            return upcount;
        }
    }

    public bool IsActiveFrame
    {
        get
        {
            return frame.activeSelf;
        }
        set
        {
            frame.SetActive(value);
        }
    }

    /// <summary>
    /// Starts the tap count again.
    /// </summary>
    public void Init()
    {
        TapCount = 0;
    }

    public void SetItem(GameObject obj, GameObject upobj)
    {
        SetItem(obj.name, upobj, true);
    }

    public void SetItem(string itemname, GameObject upobj, bool getsound)
    {
        if (getsound)
        {
            AudioController.Play("ItemGet");
        }
        ItemName = itemname;
        this.upobj = upobj;
        IsItem = true;
        TapCount = 0;
        icon.spriteName = itemname;
        icon.gameObject.SetActive(true);
    }

    public void ItemUsed()
    {
        Session.SetBoolean(ItemName, false);
        IsActiveFrame = false;
        ItemName = string.Empty;
        upobj = null;
        IsItem = false;
        TapCount = 0;
        icon.spriteName = string.Empty;
        icon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Empties the box in the next frame.
    /// </summary>
    public void ItemUsedToFrame()
    {
        StartCoroutine(IItemUsed());
    }

    private IEnumerator IItemUsed()
    {
        yield return null;
        ItemUsed();
    }

    public void OnClick()
    {
        if (!IsItem)
        {
            return;
        }

        AudioController.Play("MoveAndItemChoise");
        Singleton<ItemManager>.Instance.ItemActiveCheck(this);
        TapCount++;
        IsActiveFrame = true;
        Singleton<BaseGameManager>.Instance.OnItem(this);

        bool isup = TapCount >= (upcount == UpCount.First ? 1 : 2);
        if (isup && upobj != null && Singleton<ItemManager>.Instance.ItemUp == ItemManager.ItemUpScreen.ON)
        {
            Singleton<UpScreenGroup>.Instance.OnUpScreen(upobj);
            Singleton<BaseGameManager>.Instance.ItemUpScreen(this);
        }
    }
}
