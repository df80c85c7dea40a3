/*
 * The tool bar at the bottom of the screen, with the arrows that step between the views of the current
 * location (the StageEventGroups of one Location, in StageGroup's order). Init shows an arrow only where
 * there is a view on that side. A tap on an arrow (OnLeft / OnRight) first asks the game manager
 * (OnLeftMove / OnRightMove; true means it handled the tap), otherwise shows the neighbouring view and tells
 * the game manager (OnStageMoveed).
 */
using System.Collections.Generic;
using UnityEngine;

public class ToolBar : MonoBehaviour
{
    public enum Type
    {
        Bottom,
    }

    [SerializeField] private GameObject bottom;
    [SerializeField] private GameObject leftarrow;
    [SerializeField] private GameObject rightarrow;

    public void Init()
    {
        StageGroup stagegroup = Singleton<StageGroup>.Instance;
        int index = stagegroup.GetLocation().IndexOf(stagegroup.NowStageID());
        leftarrow.SetActive(index > 0);
        rightarrow.SetActive(index >= 0 && index < stagegroup.GetLocation().Count - 1);
    }

    public void IsToolBarActive(Type type)
    {
        bottom.SetActive(true);
    }

    public void IsToolBarInActive(Type type)
    {
        bottom.SetActive(false);
    }

    public void OnLeft()
    {
        if (!leftarrow.activeInHierarchy)
        {
            return;
        }
        AudioController.Play("MoveAndItemChoise");
        if (!Singleton<BaseGameManager>.Instance.OnLeftMove())
        {
            Move(-1);
        }
    }

    public void OnRight()
    {
        if (!rightarrow.activeInHierarchy)
        {
            return;
        }
        AudioController.Play("MoveAndItemChoise");
        if (!Singleton<BaseGameManager>.Instance.OnRightMove())
        {
            Move(1);
        }
    }

    private void Move(int step)
    {
        StageGroup stagegroup = Singleton<StageGroup>.Instance;
        int index = stagegroup.GetLocation().IndexOf(stagegroup.NowStageID());
        StageGroup.EventGroupActive(stagegroup.GetLocationID(index + step));
        Init();
        Singleton<BaseGameManager>.Instance.OnStageMoveed();
    }
}
