/*
 * Top HUD panel that shows the current and next level numbers, marks three world icons by the
 * saved "world" value and fills a progress bar. Awake hands its third child's Text to LevelBased,
 * which runs before LevelBased.Start reads that field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BB2
{
    public class PanelUI : MonoBehaviour
    {
        public Text levelCurrent;
        public Text levelNext;

        public Image one;
        public Image two;
        public Image three;

        public Sprite currentMirok;
        public Sprite closedMirok;
        public Sprite open;
        
        public LevelBased lb;
        
        public Image sl;

        public Text currentScore; 
        
        void Awake() {
            lb = FindObjectOfType<LevelBased>();
            lb.currentScore = transform.GetChild(2).GetComponent<Text>();
        }

        void Start() {
            levelCurrent.text = PlayerPrefs.GetInt("fakelevel").ToString();
            levelNext.text = (PlayerPrefs.GetInt("fakelevel") + 1).ToString();
            // Only the values 0, 1 and 2 are handled, and any other value leaves the sprites as
            // set in the scene.
            if (PlayerPrefs.GetInt("world") == 0) {
                one.sprite = currentMirok;
                two.sprite = closedMirok;
                three.sprite = closedMirok;
            }
            else if (PlayerPrefs.GetInt("world") == 1) {
                one.sprite = open;
                two.sprite = currentMirok;
                three.sprite = closedMirok;
            }
            else if (PlayerPrefs.GetInt("world") == 2) {
                one.sprite = open;
                two.sprite = open;
                three.sprite = currentMirok;
            }
        }
        
        void Update() {
            // Eases toward the cleared fraction: at 0.02 s per frame the step is 0.14, so a fill
            // of 0.5 aiming for 0.6 becomes 0.514.
            sl.fillAmount = Mathf.Lerp(sl.fillAmount, lb.currentBlock / lb.maxBlock, Time.deltaTime * 7);      
        }
    }
}
