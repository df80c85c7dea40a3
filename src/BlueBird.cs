/*
 * Places a bird on one stage group's background and, after a configurable delay, plays a flight
 * animation with a sparkle effect. Init picks the group and hides the bird. Update waits until the
 * delay has passed and a percentage roll succeeds, then AnimationStart shows the bird once.
 * CompletedDestroy re-runs Init and returns the animator to its idle state, so the cycle repeats.
 */
using UnityEngine;

public class BlueBird : MonoBehaviour
{
    [SerializeField] private Animator anima;
    [SerializeField] private ParticleSystem kirakira;
    private GameObject _cachegameobj;
    private string animakey;
    private StageGroup stage;
    private float time;
    /// <summary>
    /// Starts negative so the first Init reads the delay and rate from PlayerPrefs; later Init
    /// calls skip that read while the value is not negative.
    /// </summary>
    private float update = -1;
    private int rate;
    private bool isinit, isanima;
    #region プロパティ

    public GameObject CacheGameObject
    {
        get
        {
            if (_cachegameobj == null) { _cachegameobj = gameObject; }
            return _cachegameobj;
        }
    }

    public int NowStageID { get; private set; }

    #endregion

    public void Init()
    {
        if (stage == null) { stage = StageGroup.Instance; }
        int groupindex = 0;
        // Range(0,100) yields 0 to 99, so values below 60 give a 60% chance of staying on the
        // current stage group; otherwise any group index from 0 to Count-1 is picked.
        if(UnityEngine.Random.Range(0,100) < 60)
        {
            groupindex = stage.NowStageID();
        }
        else
        {
            groupindex = UnityEngine.Random.Range(0, stage.GroupList.Count);
        }
        NowStageID = groupindex;

        Transform tr = transform;
        tr.parent = stage.GroupList[groupindex].BackGround;
        tr.localPosition = Vector3.right * 5f + Vector3.back * 2f;
        tr.rotation = Quaternion.identity;
        tr.localScale = Vector3.one;
        time = Time.timeSinceLevelLoad;

        if (update < 0)
        {
            update = PlayerPrefs.GetFloat("birdupdate", 10f);
            rate = PlayerPrefs.GetInt("birdrate", 100);
        }
        // Renderer and sparkle stay hidden until AnimationStart turns them on.
        CacheGameObject.GetComponent<Renderer>().enabled = false;
        kirakira.gameObject.SetActive(false);
        isinit = true;
    }

    private void AnimationStart()
    {
        if (CacheGameObject.activeInHierarchy)
        {
            AudioController.Play("鳥");
        }

        animakey = UnityEngine.Random.Range(0, 100) < 50 ? "右方向アニメーション" : "左方向アニメーション";
        // Only one of the two keys turns the bird 180 degrees about Y; Init resets the rotation to
        // identity first, so a previous turn does not carry over.
        if (animakey == "左方向アニメーション")
        {
            CacheGameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        CacheGameObject.GetComponent<Renderer>().enabled = true;
        anima.Play(animakey);
        kirakira.gameObject.SetActive(true);
    }
    private void Update()
    {
        if (!isinit)  return ;
        // While no animation is running, the sparkle object is switched off once its particle
        // system has stopped playing.
        if (!isanima && kirakira.gameObject.activeSelf && !kirakira.isPlaying)
        {
            kirakira.gameObject.SetActive(false);
        }
        
        float _diff = Time.timeSinceLevelLoad - time;
        // With the defaults of 10 seconds and rate 100, the bird starts on the first frame at
        // least 10 seconds after Init; a rate of 25 would instead give each later frame a
        // one-in-four chance.
        if (_diff >= update && UnityEngine.Random.Range(0, 100) < rate)
        {
            if (!isanima)
            {
                // isanima keeps the animation from restarting every frame until CompletedDestroy
                // clears it.
                isanima = true;
                AnimationStart();
            }
        }
    }

    public void CompletedDestroy()
    {
        Init();
        time = Time.timeSinceLevelLoad;
        isanima = false;
        anima.Play("待機");
    }

}
