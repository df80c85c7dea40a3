/*
 * Holds a list of scene names and, on Init, logs each of them to the console.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SceneData
{
    private List<string> scenelist = new List<string>();
    public List<string> SceneList { get { return scenelist; } }

    public void Init()
    {
        foreach(var i in SceneList)
        {
            Debug.Log("SceneData->" + i);
        }
    }
}
