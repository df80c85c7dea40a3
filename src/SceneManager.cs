/*
 * Tracks where the loaded scene sits in the ordered scene list from the game settings, and answers
 * which scene comes first and which comes next. The static constructor runs on first use of any
 * member: it creates a persistent host object, loads the settings and caches the list. Init must
 * be called after each scene load to refresh the current name and index.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

/// <summary>
/// シーン遷移管理、初期化処理担当
/// </summary>
public class SceneManager : MonoBehaviour
{
    ////////////////////////シングルトン領域------------------------------

    private static readonly MonoBehaviour mMonoBehaviour;

    ////////////////////////静的領域------------------------------

    static List<string> data = null;

    public static int MaxSceneCount
    {
        get;private set;
    }

    public static int NowSceneID
    {
        get;private set;
    }
    
    public static string FirstSceneName
    {
        get{return _FirstSceneName();}
    }

    public static string NowSceneName
    {
        get;private set;
    }
    
    public static string NextSceneName
    {
        get{return _NextSceneName();}
    }

    static SceneManager()
    {
        GameObject go = new GameObject("SceneManager");
        mMonoBehaviour = go.AddComponent<SceneManager>();
        DontDestroyOnLoad(go);
        
        GameDataExtension.LoadSetting();

        data = GameDataExtension.Data.SceneList;
    }
    
    public static void Init()
    {
        NowSceneName = Application.loadedLevelName;

        // -1 marks a loaded scene that is not in the list; NextSceneName then answers "None".
        NowSceneID = -1;
        MaxSceneCount = data.Count;

        for (int i = 0; i < data.Count; i++)
        {
	        if (data[i] == NowSceneName)
	        {
	            NowSceneID = i;
	            break;
	        }   
        }
    }

    static string _FirstSceneName()
    {
        // "Title" is returned only when the list is empty.
        string name = "Title";
        if (data.Count > 0)
        {
            name = data[0];
        }
        return name;
    }

    static string _NextSceneName()
    {
        string  name = "None";
        int  nextSceneId = NowSceneID + 1;
        // Example: with the list [S0, S1, S2] and S1 loaded, the ID is 1 and the answer is S2.
        // With S2 loaded, index 3 fails the bound and "None" is returned.
        if (data.Count > 0 && NowSceneID >= 0 && nextSceneId < data.Count)
        {
            name = data[nextSceneId];
        }

        return name;
    }

}
