/*
 * Runs one level of play from first frame to win or loss. Start reads saved progress from
 * PlayerPrefs, instantiates a study or regular level prefab, applies its LevelInfo settings and
 * counts the Player-tagged pieces. Update then moves and rotates the floor as that LevelInfo asks.
 * This object's trigger counts pieces passing in and out: exits add score and progress until none
 * remain and Win runs, while entries spawn particles, collect coins, detonate bombs through power
 * objects or call Dead. Win and Dead coordinate through the Admins.ads flags win, lose, nextUI and
 * loseUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BB2
{
    public class LevelBased : MonoBehaviour
    {
        /// <summary>
        /// Renderers that receive the level's ring material in Start.
        /// </summary>
        public MeshRenderer[] polya;
        public Transform plane1;
        public Transform plane2;

        private float score;

        public GameObject camParPar;
        
        public GameObject pointForPar;
        public Animator camAnimator;

        public ParticleSystem stolbPs;
        public ParticleSystem endPs;
        
        private Vector3 normalSize;
        private Vector3 x2Size;

        /// <summary>
        /// currentBlock counts pieces that have left the trigger, and maxBlock is the Player count
        /// found in Start; PanelUI and the lose screen both read their ratio.
        /// </summary>
        [HideInInspector]
        public float currentBlock;
        [HideInInspector]
        public float maxBlock;

        public Transform invRot;

        public Rigidbody planeFloor;
        
        private int crystals;

        /// <summary>
        /// Incremented on each loss that opens the lose panel, wrapped back to 0 once it passes 5
        /// and reset by Win; being static, it survives scene reloads.
        /// </summary>
        public static int countlose;
        
        public static int studyCount;


        /// <summary>
        /// Player pieces still in play; it starts at the Player-tagged count found after the level
        /// is instantiated and drops by one per exit.
        /// </summary>
        private int count;
        public int revCount;

        public GameObject sphere;

        public Text levelStart;
        public Text scoreStart;

        public Animator canvasAnimator;
        
        public GameObject boomwave;

        public GameObject[] levelPrefabs;
        public GameObject[] studyLevels;

        public Material particles;

        public GameObject standardHole;
        public GameObject unitaz;
        
        [SerializeField]
        public static int level;
        [SerializeField]
        public static int levels;

        private Vector3 scale;
        private Vector3 scaleX2;
        private Vector3 sa;

        private Vector3 particlePos;
        private bool sc = true;

        private Coroutine cor;
        
        private global::LevelInfo li;

        public Image sl;
        
        public Text numlevel;
        public Text scoreTxt;
        public Text currentScore;
        public Text crystalsTxt;
        public Text bestScore;
        
        public Text loseScore;
        public Text loseBest;
        public Text loseCleared;

        public ParticleSystem ps;
        
        /// <summary>
        /// Seeds default keys so later reads find them; a fresh "level" of 0 is paired with
        /// "fakelevel" 1, so the shown level number runs one ahead of the prefab index.
        /// </summary>
        private void Awake() {            
            if (!PlayerPrefs.HasKey("scene")) {
                PlayerPrefs.SetInt("scene", 0);
            }
            
            if (!PlayerPrefs.HasKey("level")) {
                PlayerPrefs.SetInt("level", 0);
                PlayerPrefs.SetInt("fakelevel", 1);
            }
        }

        private float z;
        
        /// <summary>
        /// The order matters: the level must be instantiated before the tag searches,
        /// FindObjectOfType&lt;LevelInfo&gt; and Magnite.Init, which only see objects that already
        /// exist.
        /// </summary>
        private void Start() {
            z = Vector3.Distance(plane1.position, plane2.position);
            // Writes the study-level count into both this class's static and the same-named static
            // on global::LevelBased.
            global::LevelBased.studyCount = studyCount = studyLevels.Length;
            if (!PlayerPrefs.HasKey("crystals")) {
                PlayerPrefs.SetInt("crystals", 0);
            }
            crystals = PlayerPrefs.GetInt("crystals");
            crystalsTxt.text = crystals.ToString();
            // The score carried from earlier wins, since Win stores it and a loss in PMS writes 0.
            score = PlayerPrefs.GetFloat("score");
            currentScore.text = score.ToString();
            scoreStart.text = PlayerPrefs.GetFloat("bestScore").ToString();
            normalSize = currentScore.transform.localScale;
            // Each cleared piece pops the score text to 1.4 times this size, and Update eases it
            // back.
            x2Size = normalSize * 1.4f;
            levelStart.text = "Level " + PlayerPrefs.GetInt("fakelevel");
            global::LevelBased.level = level = PlayerPrefs.GetInt("level");
            // The highest valid prefab index, one less than the array length.
            global::LevelBased.levels = levels = levelPrefabs.Length - 1;
            
            // The hole type is always read from the regular prefab at this index, even when a
            // study level is the one instantiated below.
            if (levelPrefabs[level].GetComponent<global::LevelInfo>().hole == Hole.standard) {
                unitaz.SetActive(false);
                standardHole.SetActive(true);
            }
            else if (levelPrefabs[level].GetComponent<global::LevelInfo>().hole == Hole.unitaz) {
                unitaz.SetActive(true);
                standardHole.SetActive(false);
            }
            
            GameObject tempLevel = null;
            // While the tutorial counter and the level index are within the study list, the study
            // level at that index is used in place of the regular prefab.
            if (PlayerPrefs.GetInt("fakeLevel2") - 1 < studyLevels.Length && level < studyLevels.Length) {
                tempLevel = Instantiate(studyLevels[level]);
            }
            else if (level < levelPrefabs.Length) {
                tempLevel = Instantiate(levelPrefabs[level]);
            }
            // If neither branch ran, tempLevel is still null and this line throws.
            li = tempLevel.GetComponent<global::LevelInfo>();

            for (int i = 0; i < polya.Length; i++) {
                polya[i].material = li.ringColor;
            }

            // Bonus levels skip the cube colouring and instead play the animation on the
            // bonusLevel-tagged object.
            if (!li.bonus) {
                Admins.ads.SetMaterialParametrs(li.cubesColor);
            }
            else {
                GameObject.FindGameObjectWithTag("bonusLevel").GetComponent<Animation>().Play();
            }

            if (li.detonate == Detonator.yes) {
                // DetonatorControl must receive the LevelInfo before GetPoints runs.
                li.pointsParent.GetComponent<DetonatorControl>().li = li;
                li.pointsParent.GetComponent<DetonatorControl>().GetPoints();
            }
            if (!li.bonus) {
                Admins.ads.colorForText = li.cubesColor.GetColor("_MidColor");
            }
            count = GameObject.FindGameObjectsWithTag("Player").Length;
            var bombs = GameObject.FindGameObjectsWithTag("Bomb");

            // Every bomb gets a boomwave child and a Pulse that is given bigSphere to copy.
            if (FindObjectOfType<global::LevelInfo>().bombPulse) {
                foreach (var bomb in bombs) {
                    Instantiate(boomwave, bomb.transform);
                    bomb.AddComponent<Pulse>().bigSphere = sphere;
                }
            }
            

            // Init caches rigidbodies of the Player and Bomb objects present now, so it has to run
            // after the level exists.
            FindObjectOfType<Magnite>().Init();

            var power = GameObject.FindGameObjectWithTag("power");
            if (power != null) {
                // The power object gets a Pulse without bigSphere, and Pulse skips the sphere copy
                // for that tag.
                power.AddComponent<Pulse>();
            }

            maxBlock = count;
            
            scaleX2 = scale * 1.5f;
            sa = scale;
            
            particlePos = new Vector3(0,-1,0);
            // Starts the decay loop for rangeCube.
            StartCoroutine(Range());
            
            // Cached here so that a power hit can detonate every bomb without searching again.
            this.bombs = FindObjectsOfType<BoomBomb>();
        }
        
        /// <summary>
        /// Saves on each call, so crystals are kept even if the level is then lost.
        /// </summary>
        public void CrystalPlus() {
            crystals++;
            PlayerPrefs.SetInt("crystals", crystals);
            crystalsTxt.text = crystals.ToString();
            crystalsTxt.gameObject.GetComponent<Animator>().SetTrigger("anim");
        }

        void Update() {
            if (li.rotation == Rotation.yes) {
                invRot.Rotate(new Vector3(0, li.speed, 0));
                planeFloor.MoveRotation(invRot.rotation);
            }
            
            if (li.move == Move.vertical) {
                invRot.position = new Vector3(0,0,Mathf.PingPong(Time.time * li.moveSpeed, li.range));
                planeFloor.MovePosition(invRot.position);
            }
            else if (li.move == Move.horizontal) {
                invRot.position = new Vector3(Mathf.PingPong(Time.time * li.moveSpeed, li.range),0,0);
                planeFloor.MovePosition(invRot.position);
            }

            // Keyboard shortcuts: A wipes all saved prefs, and M adds a crystal on every frame it
            // is held.
            if (Input.GetKey(KeyCode.A)) {
                PlayerPrefs.DeleteAll();
            }
            if (Input.GetKey(KeyCode.M)) {
                CrystalPlus();
            }
            // Frame-rate-based easing that closes 5 × deltaTime of the gap each frame, about 8% at
            // 60 fps.
            currentScore.transform.localScale = Vector3.Lerp(currentScore.transform.localScale, normalSize, Time.deltaTime * 5);
        }

        private IEnumerator SoundCor() {
            yield return new WaitForSeconds(0.05f);
            sCorutine = null;
        }
        
        private Coroutine sCorutine;

        /// <summary>
        /// rangeCube rises by one per piece entering and falls by one every 0.02 s; above 34, range
        /// mode starts, so 40 entries within 0.1 s (minus 5 decay steps) leave 35 and trigger it.
        /// </summary>
        private int rangeCube;
        private bool rangeModeActive;

        /// <summary>
        /// rangeModeActive is never cleared in this class, so the loop ends for good once range
        /// mode fires, and that happens at most once per level.
        /// </summary>
        private IEnumerator Range() {
            while (!rangeModeActive) {
                if (rangeCube > 0) {
                    rangeCube--;
                }
                yield return new WaitForSeconds(0.02f);
            }
        }

        private void OnTriggerEnter(Collider other) {
            // Each cached bomb takes the level's blast radius before it explodes.
            if (other.tag == "power") {
                foreach (var bomb in bombs) {
                    bomb.radius = li.radiusOfBoom;
                    bomb.Boom();
                }
            }
            
            if (other.tag == "Player" || other.tag == "coin" || other.tag == "Bomb" || other.tag == "power") {
                rangeCube++;
                if (rangeCube > 34 && !rangeModeActive) {
                    FindObjectOfType<Magnite>().RangeActive = true;
                    rangeModeActive = true;
                }
                // Player pieces spawn particles only while this object has fewer than 6 children,
                // which counts earlier particle copies parented here; coins, bombs and power
                // always spawn them.
                if (transform.childCount < 6 || other.tag == "coin" || other.tag == "Bomb" || other.tag == "power") {
                    
                    var p = Instantiate(ps, transform);
                    if (other.tag != "power") {
                        p.GetComponent<ParticleSystemRenderer>().material = other.GetComponent<MeshRenderer>().material;
                    }
                    else {
                        p.GetComponent<ParticleSystemRenderer>().material = other.transform.GetChild(0)
                            .GetComponent<MeshRenderer>().material;
                    }
                    p.transform.localPosition = particlePos;
                }
            }

            if (other.tag == "coin") {
                CrystalPlus();
                stolbPs.Play();
            }
            // A bomb is harmless once the win panel is showing.
            if (other.tag == "Bomb" && !Admins.ads.nextUI.activeSelf) {
                Dead();
            }
        }

        /// <summary>
        /// The lose flag makes repeat calls do nothing, so the lose sequence and the camera shake
        /// run once.
        /// </summary>
        public void Dead() {
            if (!Admins.ads.lose) {
                Admins.ads.lose = true;
                StartCoroutine(PMS());
                CameraShaker.Instance.ShakeOnce(3,2,0.1f,1f);
            }
        }

        /// <summary>
        /// After a 0.7 s delay it updates the best score and fills the lose texts, then opens the
        /// lose panel only if no panel is open and the level was not won.
        /// </summary>
        private IEnumerator PMS() {
            if (Admins.ads.vibro) {
                TapticManager.Notification(NotificationFeedback.Error);
            }
            yield return new WaitForSeconds(0.7f);
            if (PlayerPrefs.GetFloat("bestScore") < score) {
                PlayerPrefs.SetFloat("bestScore", score);
            }
            loseBest.text = "Best: " + PlayerPrefs.GetFloat("bestScore");
            loseScore.text = score.ToString();
            // With 3 of 40 pieces cleared this shows 7.5%, and with none 0%.
            loseCleared.text = "CLEARED: " + (currentBlock / maxBlock * 100).ToString("0.##") + "%";
            // A loss resets the carried score, while a win keeps it for the next level, even when a
            // bomb follows the last piece.
            if (!Admins.ads.win)
                PlayerPrefs.SetFloat("score", 0);
            if (!Admins.ads.nextUI.activeSelf && !Admins.ads.loseUI.activeSelf && !Admins.ads.win) {
                // Counts 1 to 5 across losses, and the sixth wraps to 0.
                countlose++;
                if (countlose > 5) {
                    countlose = 0;
                }
                Admins.ads.StartUISEt(false);
                Admins.ads.loseUI.SetActive(true);
                canvasAnimator.SetTrigger("menu");
                Admins.ads.ResetMenu();
            }
        }

        /// <summary>
        /// Each Player piece leaving adds 10 points and progress, while the haptic tick and
        /// SpawnOne are throttled by cor to at most once per 0.1 s.
        /// </summary>
        private void OnTriggerExit(Collider other) {
            
            
            if (other.tag == "Player") {
                PerfectManager.manager.AddPerfect();
                score += 10;
                currentScore.transform.localScale = x2Size;
                currentScore.text = score.ToString();
                currentBlock++;
                count--;
                revCount++;
                if (cor == null) {
                    if (Admins.ads.vibro) {
                        TapticManager.Impact(ImpactFeedback.Light);
                    }
                    
                    Admins.ads.SpawnOne();
                    cor = StartCoroutine(ScaleCh());
                }
                // Objects on layer 15 stay active after leaving, and all others are hidden.
                if (other.gameObject.layer != 15) {
                    other.gameObject.SetActive(false);
                }
                // The level is won when the last piece leaves, unless the lose panel is already
                // open.
                if (count < 1 && !Admins.ads.loseUI.activeSelf) {
                    endPs.Play();
                    StartCoroutine(Win());
                }
            }
        }

        public void StartAnim() {
            Admins.ads.RestartNext();
        }

        /// <summary>
        /// win is set before the 1 s wait, so a loss during that wait still keeps the score in PMS.
        /// </summary>
        private IEnumerator Win() {
            Admins.ads.win = true;
            
            yield return new WaitForSeconds(1);
            if (Admins.ads.vibro) {
                TapticManager.Notification(NotificationFeedback.Success);
            }

            numlevel.text = "Level " + PlayerPrefs.GetInt("fakelevel");
            if (PlayerPrefs.GetFloat("bestScore") < score) {
                PlayerPrefs.SetFloat("bestScore", score);
            }
            bestScore.text = "Best: " + PlayerPrefs.GetFloat("bestScore");
            scoreTxt.text = score.ToString();
            // The score is stored here so that the next level's Start reads it back.
            PlayerPrefs.SetFloat("score", score);
            
            countlose = 0;
            Admins.ads.nextUI.SetActive(true);
        }

        /// <summary>
        /// Clears cor after 0.1 s, reopening the throttle in OnTriggerExit.
        /// </summary>
        private IEnumerator ScaleCh() {
            yield return new WaitForSeconds(0.1f);
            cor = null;
        }

        private BoomBomb[] bombs;

        private MeshFilter mf;
        private bool moveCamPar;
    }
}
