/*
 * Fills the level panel. The current and next level numbers come from the saved fakelevel value,
 * the three world markers come from the saved world index, and a progress bar eases toward
 * LevelBased's block ratio each frame. Awake also hands the panel's third child Text to LevelBased
 * as its score display.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelUI : MonoBehaviour
{
        public Text levelCurrent;
        public Text levelNext;
        public Image one;
        public Image two;
        public Image three;
        public Image sl;

        public Sprite currentMirok;
        public Sprite closedMirok;
        public Sprite open;
        public LevelBased lb;
        public Text currentScore;
        private void Awake()
        {
            lb = FindObjectOfType<LevelBased>();
            // This depends on child order: if child index 2 has no Text, lb.currentScore is set to
            // null.
            lb.currentScore = transform.GetChild(2).GetComponent<Text>();
        }

        void Start()
        {
                levelCurrent.text = PlayerPrefs.GetInt("fakelevel").ToString();
                levelNext.text = (PlayerPrefs.GetInt("fakelevel") + 1).ToString();
                // World 0 marks the first marker as current, and each later world marks the
                // earlier ones as open. Any other value leaves the sprites as set in the editor.
                if (PlayerPrefs.GetInt("world") == 0)
                {
                        one.sprite = currentMirok;
                        two.sprite = closedMirok;
                        three.sprite = closedMirok;
                }
                else if (PlayerPrefs.GetInt("world") == 1)
                {
                        one.sprite = open;
                        two.sprite = currentMirok;
                        three.sprite = closedMirok;
                }
                else if (PlayerPrefs.GetInt("world") == 2)
                {
                        one.sprite = open;
                        two.sprite = open;
                        three.sprite = currentMirok;
                }
        }
        void Update()
        {
                // Each frame closes a 7×deltaTime share of the gap; for example, at 60 fps it
                // covers about 12% of the distance to the target ratio.
                sl.fillAmount = Mathf.Lerp(sl.fillAmount, lb.currentBlock/lb.maxBlock, Time.deltaTime * 7f);

        }

}
