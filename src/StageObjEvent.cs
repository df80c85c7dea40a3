/*
 * Marks a room object inside a StageEventGroup, so that StageEventGroup.Init lists it and
 * StageGroup.GetStageObject can find it by name.
 */
using UnityEngine;

public class StageObjEvent : MonoBehaviour
{
    private GameObject cachegameobj;

    public GameObject CacheGameObject
    {
        get
        {
            if (cachegameobj == null)
            {
                cachegameobj = gameObject;
            }
            return cachegameobj;
        }
    }

    public void Init()
    {
        cachegameobj = gameObject;
    }
}
