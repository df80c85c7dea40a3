/*
 * Runs an action after a delay without a MonoBehaviour of the caller's: the wait runs on a runner object
 * that is kept across scene loads, so a delayed call still happens after the caller's scene is gone.
 */
using System;
using System.Collections;
using UnityEngine;

public static class CoroutineCommon
{
    private class Runner : MonoBehaviour
    {
    }

    private static Runner runner;

    public static void CallWaitForSeconds(float seconds, Action action)
    {
        if (runner == null)
        {
            GameObject obj = new GameObject("CoroutineCommon");
            UnityEngine.Object.DontDestroyOnLoad(obj);
            runner = obj.AddComponent<Runner>();
        }
        runner.StartCoroutine(WaitForSeconds(seconds, action));
    }

    private static IEnumerator WaitForSeconds(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
