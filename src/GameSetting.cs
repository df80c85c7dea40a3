/*
 * Settings asset holding a scene name list and two TextData tables. Whenever the asset is enabled,
 * or Init is run from the inspector context menu, both tables are cleared and refilled from the
 * text assets under Text/Stage and Text/Common.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSetting : ScriptableObject
{
    [SerializeField] private TextData commontext;
    [SerializeField] private TextData stagetext;

    [SerializeField] List<string> scenelist = new List<string>();

    private void OnEnable()
    {
        Init();
    }

    [ContextMenu("Init")]
    private void Init()
    {
        SceneNameEntry();
        // Clearing first keeps a repeated Init from appending duplicate Data entries to the
        // tables.
        CommonText.Init();
        StageText.Init();
        GameDataExtension.LoadResourceStageText("Text/Stage");
        GameDataExtension.LoadResourceCommonText("Text/Common");
    }

    private void SceneNameEntry()
    {

    }

    public List<string> SceneList { get { return scenelist; } }
    public TextData     CommonText{ get { return commontext; } }
    public TextData     StageText { get { return stagetext; } }
}
