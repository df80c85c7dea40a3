/*
 * Keeps a single persistent instance and fades a list of AnimatedAlpha images in or out. Start
 * destroys the other instances and marks this one DontDestroyOnLoad. AnimaStart and AnimaStop
 * reset every image, cancel any running fade and start a per-frame Lerp over the given seconds.
 * AnimaStop hides all images when it is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// インターネットアクセス時、画面下左右下にロード中表示する用
/// </summary>
public class LoadingAnimation : Singleton<LoadingAnimation> 
{
    #region Variable

	/// <summary>
	/// MonoBehaviourのインスタンスを使用可能に
	/// </summary>
	private static readonly MonoBehaviour mMonoBehaviour = null;

    /// <summary>
    /// ロード関係画像
    /// </summary>
    [SerializeField]
    private List<AnimatedAlpha> objs;
    #endregion
	
	#region Function UnityEngine
	
    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
		var _allinstance = FindObjectsOfType<LoadingAnimation>();

        if (Instance != null)
        {
            for (int i = 0; i < _allinstance.Length; i++)
            {
                // Destroys each instance whose id differs from the singleton's; nothing is removed
                // while Instance is null.
                if (_allinstance[i].GetInstanceID() != Instance.GetInstanceID())
                {
                    Destroy(_allinstance[i].gameObject);
                }
            }
        }

		DontDestroyOnLoad(gameObject);
    }

	#endregion
	
	#region Function Base

	/// <summary>
	/// Anima the start.
	/// </summary>
	public void AnimaStart(float fadein)
	{
        objs.ForEach(obj =>
        {
            obj.alpha = 0;
            obj.gameObject.SetActive(true);
        });

	    // Cancels whichever fade is running, so only one direction animates at a time.
	    StopAllCoroutines();
	    StartCoroutine(IAnimaStart(fadein));
	}

    /// <summary>
    /// Is the anima start.
    /// </summary>
    /// <returns>The anima start.</returns>
    private IEnumerator IAnimaStart(float fadein)
    {
        float starttime = Time.time;
        float diff = Time.time - starttime;
        // Example: with fadein 0.5, alpha is 0.5 after 0.25 seconds. Lerp clamps its factor, so
        // the frame where diff passes fadein sets alpha to 1 and ends the loop.
        while (diff <= fadein)
        {
            diff = Time.time - starttime;

            // Only the first two entries fade, so the list needs at least two items.
            objs[0].alpha = Mathf.Lerp(0, 1, diff / fadein);
            objs[1].alpha = Mathf.Lerp(0, 1, diff / fadein);
            yield return null;
        }
    }
    
	/// <summary>
	/// Anima the stop.
	/// </summary>
	public void AnimaStop(float fadeout)
	{
        objs.ForEach(obj =>
        {
            obj.alpha = 1;
            obj.gameObject.SetActive(true);
        });

	    StopAllCoroutines();
	    StartCoroutine(IAnimaStop(fadeout));
	}

    /// <summary>
    /// Is the anima stop.
    /// </summary>
    /// <returns>The anima stop.</returns>
    private IEnumerator IAnimaStop(float fadeout)
    {
        float starttime = Time.time;
        float diff = Time.time - starttime;
        while (diff <= fadeout)
        {
            diff = Time.time - starttime;

            objs[0].alpha = Mathf.Lerp(1, 0, diff / fadeout);
            objs[1].alpha = Mathf.Lerp(1, 0, diff / fadeout);
            yield return null;
        }
        // Afterwards every entry, including any past the first two, is zeroed and deactivated.
        objs.ForEach(obj =>
        {
            obj.alpha = 0;
            obj.gameObject.SetActive(false);
        });
    }
    #endregion
}
