/*
 * The close-ups. Each close-up is an object under this one named "Up" + its name ("UpCold_Sleep" for
 * OnUpScreen("Cold_Sleep")), inactive until opened; the objects inside close-ups keep their own names and are
 * found with GetUpObject, active or not.
 * Open close-ups form a stack and only the top one is shown: OnUpScreen puts one on top, OnUpScreenClose (the
 * close button) closes the top one and shows the one below, SelectUpScreenClose closes every open one but
 * the named one. While any is open the room is blocked (StageGroup.IsObjColl) and the bottom tool bar is
 * hidden; when the last closes both come back (unless the text window is still up).
 */
using System.Collections.Generic;
using UnityEngine;

public class UpScreenGroup : Singleton<UpScreenGroup>
{
    [SerializeField] private GameObject closebutton;

    private List<GameObject> openlist = new List<GameObject>();

    public bool IsUp
    {
        get
        {
            return openlist.Count > 0;
        }
    }

    public bool IsUpScreen
    {
        get
        {
            return IsUp;
        }
    }

    public bool IsCloseButton
    {
        get
        {
            return closebutton.activeSelf;
        }
        set
        {
            closebutton.SetActive(value);
        }
    }

    /// <summary>
    /// Name of the close-up on top (as passed to OnUpScreen), or empty.
    /// </summary>
    public string NowUpScreenName
    {
        get
        {
            return IsUp ? openlist[openlist.Count - 1].name.Substring(2) : string.Empty;
        }
    }

    /// <summary>
    /// The close-up object "Up" + name.
    /// </summary>
    public static GameObject GetUpScreenObj(string name)
    {
        return Find("Up" + name);
    }

    /// <summary>
    /// An object inside the close-ups, active or not.
    /// </summary>
    public static GameObject GetUpObject(string name)
    {
        return Find(name);
    }

    private static GameObject Find(string name)
    {
        foreach (Transform child in Instance.GetComponentsInChildren<Transform>(true))
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
        }
        Debug.LogWarning("[" + name + "] is not in UpScreenGroup");
        return null;
    }

    public void OnUpScreen(string name, bool isclosebutton = true)
    {
        GameObject screen = GetUpScreenObj(name);
        if (screen != null)
        {
            OnUpScreen(screen, isclosebutton);
        }
    }

    /// <summary>
    /// Opens a close-up object (an item's close-up, from ItemBox).
    /// </summary>
    public void OnUpScreen(GameObject screen, bool isclosebutton = true)
    {
        if (IsUp)
        {
            openlist[openlist.Count - 1].SetActive(false);
        }
        openlist.Remove(screen);
        openlist.Add(screen);
        screen.SetActive(true);

        IsCloseButton = isclosebutton;
        Singleton<StageGroup>.Instance.IsObjColl = true;
        Singleton<UIManager>.Instance.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
    }

    /// <summary>
    /// Closes every open close-up except name.
    /// </summary>
    public void SelectUpScreenClose(string name)
    {
        foreach (GameObject screen in openlist.ToArray())
        {
            if (screen.name != "Up" + name)
            {
                screen.SetActive(false);
                openlist.Remove(screen);
            }
        }

        ShowTop();
    }

    /// <summary>
    /// The close button: closes the close-up on top.
    /// </summary>
    public void OnUpScreenClose()
    {
        if (!IsUp)
        {
            return;
        }

        AudioController.Play("MoveAndItemChoise");
        GameObject screen = openlist[openlist.Count - 1];
        screen.SetActive(false);
        openlist.Remove(screen);

        ShowTop();

        Singleton<BaseGameManager>.Instance.OnUpScreenClose(screen.name);
    }

    /// <summary>
    /// Shows an object inside a close-up.
    /// </summary>
    public void UpObjectActive(string name)
    {
        GetUpObject(name).SetActive(true);
    }

    /// <summary>
    /// Shows the close-up now on top, or gives the room back when none is open.
    /// </summary>
    private void ShowTop()
    {
        if (IsUp)
        {
            openlist[openlist.Count - 1].SetActive(true);
        }
        else
        {
            AllClosed();
        }
    }

    private void AllClosed()
    {
        IsCloseButton = false;
        if (!Singleton<TextWindow>.Instance.IsActive)
        {
            Singleton<StageGroup>.Instance.IsObjColl = false;
            Singleton<BaseGameManager>.Instance.HideUpScreen();
        }
    }
}
