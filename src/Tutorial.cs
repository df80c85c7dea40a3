/*
 * The tutorial pages. Showing the object (stage 01's tutorial_page, or IsPageActive from the menu) starts at
 * the first page; each tap (OnClick) turns to the next page. A tap on the last page hides the tutorial, and
 * the first time that happens in a scene it tells the game manager (TutorialFinish), which starts the stage.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    [SerializeField] private List<GameObject> pages = new List<GameObject>();

    private int page;
    private bool isfinish;

    public bool IsPageActive
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }

    void OnEnable()
    {
        page = 0;
        ShowPage();
    }

    public void OnClick()
    {
        AudioController.Play("TurnPaper");
        page++;
        if (page < pages.Count)
        {
            ShowPage();
            return;
        }

        IsPageActive = false;
        if (!isfinish)
        {
            isfinish = true;
            Singleton<BaseGameManager>.Instance.TutorialFinish();
        }
    }

    private void ShowPage()
    {
        for (int i = 0; i < pages.Count; i++)
        {
            pages[i].SetActive(i == page);
        }
    }
}
