/*
 * Builds the stage select screen. StageSelect gathers every SceneLabel under its page parents,
 * initialises each one and pages between the parents with two arrow buttons. Each SceneLabel takes
 * its stage number from its GameObject name, reads its unlock and clear flags from PlayerPrefs
 * and, when tapped, fades to the matching stage scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace StageSelect
{
    public class SceneLabel : MonoBehaviour
    {
        public int Number { get; private set; }

        [SerializeField]
        private UILabel number_label;

        [SerializeField]
        private GameObject grayfilter;
        [SerializeField]
        private GameObject cleared;

        private GameObject cache_gameobj;

        /// <summary>
        /// True only when a Collider2D exists and is enabled; setting it also shows grayfilter for
        /// a locked label, and does nothing at all when there is no collider.
        /// </summary>
        public bool IsCollider
        {
            get
            {
                return cache_gameobj.GetComponent<Collider2D>() != null ? cache_gameobj.GetComponent<Collider2D>().enabled : false;
            }

            set
            {
                if (cache_gameobj.GetComponent<Collider2D>() != null)
                {
                    cache_gameobj.GetComponent<Collider2D>().enabled = value;
					grayfilter.SetActive(!value);
                }
            }
        }

        public void Init()
        {
            cache_gameobj = gameObject;

            int number = 0;

			// The number comes from the object name, e.g. Stage12 gives 12; a name that does not
			// parse leaves 0, which OnScene ignores.
			string stagenumber = cache_gameobj.name.Replace("Stage", string.Empty);

            int.TryParse(stagenumber, out number);

            Number = number;

            number_label.text = Number.ToString();

			string unlock_key = PublicMethod.StringBuild("ステージ", Number, "_解放");
            // Only a stored 1 counts as unlocked; a missing key reads as 0.
            bool unlocked = PlayerPrefs.GetInt(unlock_key, 0) == 1;

            IsCollider = unlocked;

			string clear_key = PublicMethod.StringBuild("ステージ", Number, "_クリア");
            bool clear = PlayerPrefs.GetInt(clear_key, 0) == 1;

            cleared.SetActive(clear);

            Debug.Log("cleartag---->" + clear_key + "/" + clear.ToString());

            // Locked labels are grayed: the UISprite if there is one, otherwise the UI2DSprite,
            // plus the number label.
            if (unlocked) return;

			UISprite cachesprite = cache_gameobj.GetComponent<UISprite>();
            UI2DSprite uisprite = cache_gameobj.GetComponent<UI2DSprite>();

            if (cachesprite != null)
            {
                cachesprite.SetColor(Color.gray);
            }
            else if (uisprite != null)
            {
                uisprite.SetColor(Color.gray);
            }

            number_label.color = Color.gray;
        }

        /// <summary>
        /// 対応した数値のステージへ移行する
        /// </summary>
        public void OnScene()
        {
            // Scene names use at least two digits, e.g. 5 loads Stage05 and 25 loads Stage25.
            if (Number >= 1)
            {
                AudioController.Play("MoveAndItemChoise");
				string sceneName = PublicMethod.StringBuild("Stage", Number.ToString("d2"));
                FadeManager.SetColor(Color.white);
                StartCoroutine(Singleton<FadeManager>.Instance.Darkly(sceneName, 0.25f));
            }
        }
    }

    public class StageSelect : MonoBehaviour
    {
        [SerializeField]
        private List<Transform> stage_parent;

        private List<SceneLabel> stagelist = new List<SceneLabel>();

        private UIGrid button_grid;

        [SerializeField]
        private GameObject leftButton;
        [SerializeField]
        private GameObject rightButton;

        private int pageCount;

        IEnumerator Start()
        {
            FadeManager.LoadingStart();
            Init();
            FadeManager.LoadingStop();

            yield return StartCoroutine(Singleton<FadeManager>.Instance.Brightly(0.5f));
            if (AdManager.Instance != null) 
            {
                AdManager.Instance.GoodAdShow();
            }
        }

        void Init()
        {
            SceneManager.Init();

            // Unlocks stage 1 on first run so at least one stage can be chosen.
            if (!PlayerPrefs.HasKey("ステージ1_解放"))
            {
                PlayerPrefs.SetInt("ステージ1_解放", 1);
            }

            for (int i = 0; i < stage_parent.Count; i++)
            {
                // Passing true includes labels on inactive pages, which matters because all pages
                // but the current one are hidden.
                SceneLabel[] labels = stage_parent[i].GetComponentsInChildren<SceneLabel>(true);

                for (int j = 0; j < labels.Length; j++)
                {
                    labels[j].Init();
                    stagelist.Add(labels[j]);
                }
            }

            // pageCount starts at 0, so this step gives -1, which clamps to 0 and shows the first
            // page.
            ArrowUpdate(false);
        }

        /// <summary>
        /// タイトルに戻る
        /// </summary>
        public void OnTitle()
        {
            AudioController.Play("MoveAndItemChoise");
            FadeManager.SetColor(Color.white);
            StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Title", 0.5f));
        }

        public void SelectScreenChange()
        {
        }

        public void TapLeftButton()
        {
            ArrowUpdate(false);
        }

        public void TapRightButton()
        {
            ArrowUpdate(true);
        }

        void ArrowUpdate(bool normal)
        {
            // Moves one page and clamps to 0 through stage_parent.Count - 1, hiding the arrow at
            // either end; e.g. with three pages, going right from page 1 reaches 2 and hides the
            // right arrow.
            pageCount = normal ? pageCount + 1 : pageCount - 1;

            if (pageCount <= 0)
            {
                leftButton.SetActive(false);
                rightButton.SetActive(true);
                pageCount = 0;
            }
            else if (pageCount >= stage_parent.Count - 1)
            {
                pageCount = stage_parent.Count - 1;
                leftButton.SetActive(true);
                rightButton.SetActive(false);
            }
            else
            {
                leftButton.SetActive(true);
                rightButton.SetActive(true);
            }

            stage_parent.ForEach(t => t.SetActive(false));
            stage_parent[pageCount].SetActive(true);
        }
    }
}
