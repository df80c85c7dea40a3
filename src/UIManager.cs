/*
 * The stage UI: holds the tool bar and the menu, and prepares both once the stage is set up
 * (BaseGameManager.Start calls Init after the stage's own Init).
 */
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    [SerializeField] private ToolBar toolbar;
    [SerializeField] private Menu menu;

    public ToolBar GetToolBar
    {
        get
        {
            return toolbar;
        }
    }

    public void Init()
    {
        toolbar.Init();
        menu.Init();
    }
}
