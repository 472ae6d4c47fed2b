/*
 * Runs one level session: it loads the saved level prefab for the current variant and counts its
 * cubes. Trigger contacts on this object score captured cubes, collect coins and end the run when
 * a bomb enters. On a win it saves the score, preloads the next prefab ahead along z and shows the
 * next screen; StartAnim then moves on to it. On a loss it shows a revive ad or the lose screen.
 * The score, best score, crystals and level index persist through PlayerPrefs, and Admins.ads
 * holds the shared win, lose and UI state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelBased : MonoBehaviour
{
    public GameObject sphere;
    public Text levelStart;
    public Text scoreStart;
    public Animator canvasAnimator;
    public GameObject boomwave;
    public GameObject standardHole;
    public GameObject unitaz;
    public Image sl;
    public Text numlevel;
    public Text scoreTxt;
    public Text currentScore;
    public Text crystalsTxt;
    public Text bestScore;
    public Text loseScore;
    public Text loseBest;
    public Text loseCleared;
    /// <summary>
    /// Running score, carried between levels through the "score" pref and raised by 10 per cube.
    /// </summary>
    private float score;
    private Vector3 normalSize;
    private Vector3 x2Size;
    /// <summary>
    /// currentBlock counts cubes captured so far and maxBlock the cubes at the start; their ratio
    /// drives the cleared percentage.
    /// </summary>
    [HideInInspector]
    public float currentBlock;
    [HideInInspector]
    public float maxBlock;
    private int crystals;

    /// <summary>
    /// Number of tutorial prefabs for the current variant, reset in Start and WinStart.
    /// </summary>
    public static int studyCount;
    private int count;
    public int revCount;
    public GameObject[] levelPrefabs;
    public GameObject[] studyLevels;
    public GameObject[] levelPrefabs2;
    public GameObject[] studyLevels2;
    public GameObject[] bb2Pref;
    public GameObject[] bb2Study;
    public Material particles;
    /// <summary>
    /// Index into the variant's prefab arrays, read from the "level" pref in Start. levels holds
    /// the last valid index.
    /// </summary>
    [SerializeField]
    static public int level;
    [SerializeField]
    static public int levels;
    private Vector3 scale;
    private Vector3 scaleX2;
    private Vector3 sa;
    private Vector3 particlePos;
    private Coroutine cor;
    public MeshRenderer[] polya;
    private LevelInfo li;
    public Transform plane1;
    public Transform plane2;
    public GameObject camParPar;
    public GameObject pointForPar;
    public Animator camAnimator;
    public ParticleSystem ps;
    public ParticleSystem pslittle;
    public ParticleSystem stolbPs;
    public ParticleSystem endPs;
    public ParticleSystem endKonfeti;
    public Transform invRot;
    public Rigidbody planeFloor;
    /// <summary>
    /// Losses since the last win; PMS wraps it back to 0 after 5, and Win clears it.
    /// </summary>
    public static int countlose = 0;
    BoomBomb[] bombs;
    /// <summary>
    /// Seeds the level keys on first run, before Start reads them; level index 0 is shown as "Level
    /// 1".
    /// </summary>
    private void Awake()
    {
        if (!PlayerPrefs.HasKey("level"))
        {
            PlayerPrefs.SetInt("level", 0);
            PlayerPrefs.SetInt("fakelevel", 1);
        }
        
    }
    /// <summary>
    /// Loads a prefab by Resources path without blocking, yields once per frame until the request
    /// is done, then instantiates it.
    /// </summary>
    IEnumerator loadLevelAsync(string path)
    {


        ResourceRequest asyncLoad = Resources.LoadAsync<GameObject>(path);
        Debug.LogError(path);
        while (!asyncLoad.isDone)
        {
            yield return 0;
        }
        Instantiate(asyncLoad.asset as GameObject);
        Debug.LogError("INSTANTIATE");
    }
    
    private MeshFilter mf;
    
    private bool moveCamPar = false;
    private float z;
    private Coroutine sCorutine;

    void Start()
    {
        // Distance between the two planes; WinStart shifts the preloaded next level by this much
        // along z.
        z = Vector3.Distance(plane1.position,plane2.position);
        if (!PlayerPrefs.HasKey("crystals"))
        {
            PlayerPrefs.SetInt("crystals", 0);
        }
        crystals = PlayerPrefs.GetInt("crystals");
        crystalsTxt.text = crystals.ToString();

        score = PlayerPrefs.GetFloat("score");
        currentScore.text = score.ToString();
        scoreStart.text = PlayerPrefs.GetFloat("bestScore").ToString();

        normalSize = currentScore.transform.localScale;
        // Size the score text pops to on each capture before Update eases it back.
        x2Size = normalSize * 1.4f;

        levelStart.text = "Level " + PlayerPrefs.GetInt("fakelevel");
        level = PlayerPrefs.GetInt("level");
        GameObject tempLevel = null;
        // Each variant uses its own prefab folder and arrays. Every branch must leave tempLevel
        // set, because li is taken from it right below and used throughout.
        if (GameController.gameController.version == Vers.bb1)
        {
            levels = AsyncArrays.async.levelsBB1.Length - 1;
            studyCount = AsyncArrays.async.learnLevelsBB1.Length;
            // "fakeLevel2" is read here, a different key from "fakelevel"; while it minus 1 and level
            // are below the tutorial count, the tutorial array is indexed by level.
            if ((PlayerPrefs.GetInt("fakeLevel2") - 1) < studyCount && level < studyCount)
            {
                tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB1/learnLevel/" + AsyncArrays.async.learnLevelsBB1[level]) as GameObject);
            }
            else if (level < levels)
            {
                tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB1/" + AsyncArrays.async.levelsBB1[level]) as GameObject);
            }
        }
        else if (GameController.gameController.version == Vers.bb2)
        {
            ps = pslittle;
            levels = AsyncArrays.async.levelsBB2.Length - 1;
            studyCount = AsyncArrays.async.learnLevelsBB2.Length;
            if ((PlayerPrefs.GetInt("fakeLevel2") - 1) < studyCount && level < studyCount)
            {
                tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsLabirinth/" + AsyncArrays.async.learnLevelsBB2[level]) as GameObject);
            }
            else if (level < levels)
            {
                tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsLabirinth/" + AsyncArrays.async.levelsBB2[level]) as GameObject);
            }
        }
        else if(GameController.gameController.version == Vers.bb1ControldAndLevels || GameController.gameController.version == Vers.bb1Closed)
        {
            studyCount = AsyncArrays.async.learnLevelsBB3.Length;
            levels = AsyncArrays.async.levelsBB3.Length-1;
            if ((PlayerPrefs.GetInt("fakeLevel2") - 1) < studyCount && level < studyCount)
            {
                tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB2/learnLevel/" + AsyncArrays.async.learnLevelsBB3[level]) as GameObject);
            }
            else if (level < levels)
            {
                tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB2/" + AsyncArrays.async.levelsBB3[level]) as GameObject);
            }
        }
        else if(GameController.gameController.version == Vers.bb1Big)
        {
            studyCount = AsyncArrays.async.BigLevels.Length;
            levels = AsyncArrays.async.BigLevels.Length-1;
            // In this variant both branches load BigLevels[level]; only the fallback checks level
            // against levels.
            if ((PlayerPrefs.GetInt("fakeLevel2") - 1) < studyCount)
            {
                tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB2/" + AsyncArrays.async.BigLevels[level]) as GameObject);
            }
            else if (level < levels)
            {
                tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB2/" + AsyncArrays.async.BigLevels[level]) as GameObject);
            }
        }
        
        // li is the level's settings component and is used by nearly every method below.
        li = tempLevel.GetComponent<LevelInfo>();

        ObjectsCtrl objectsCtrl = FindObjectOfType<ObjectsCtrl>();
        objectsCtrl.li = li;

        // Removes every object with a DetectCollision component, except those tagged "coin".
        foreach (var item in FindObjectsOfType<DetectCollision>())
        {
            if(item.gameObject.tag == "coin"){
                continue;
            }
            Destroy(item.gameObject);
        }

        // Only for non-bonus levels: bb1 and this variant pass true, while bb2 below passes the
        // level's cube material.
        if(GameController.gameController.version == Vers.bb1ControldAndLevels||GameController.gameController.version==Vers.bb1)
        {
            if(!li.bonus)
            Admins.ads.SetMaterialParametrs(true);
            
        }
        if (li.bonus)
        GameObject.FindGameObjectWithTag("bonusLevel").GetComponent<Animation>().Play();
        
        if(GameController.gameController.version==Vers.bb2&&!li.bonus)
            Admins.ads.SetMaterialParametrs(li.cubesColor);
        // li must be set before GetPoints, which reads the points parent and the rigidbody from
        // it.
        if(li.detonate==Detonator.yes){
            li.pointsParent.GetComponent<DetonatorControl>().li = li;
            
            li.pointsParent.GetComponent<DetonatorControl>().GetPoints();
            
        }
        for (int i = 0; i < polya.Length; i++)
        {
            polya[i].material = li.ringColor;
        }
        // Cubes to clear are the objects tagged "Player"; count drops as they leave the trigger,
        // and zero means a win.
        count = GameObject.FindGameObjectsWithTag("Player").Length;
        GameObject[] bmbs = GameObject.FindGameObjectsWithTag("Bomb");
        if (FindObjectOfType<LevelInfo>().bombPulse)
        {
            foreach (var item in bmbs)
        {
            // Each bomb gets a wave effect as a child and a pulsing component that uses the shared
            // sphere.
            Instantiate(boomwave, item.transform);
            var pulse = item.AddComponent<Pulse>();
            pulse.bigSphere = sphere;
        }
        }
        FindObjectOfType<Magnite>().Init();
        var power = GameObject.FindGameObjectWithTag("power");
        if(power!=null)
            power.AddComponent<Pulse>();

        maxBlock = count;
        scaleX2 = scale * 1.5f;
        sa = scale;

        particlePos = new Vector3(0, -1, 0);


        // Starts the decay loop for the range counter used in OnTriggerEnter.
        StartCoroutine(Range());
        // Cached once here; BombBang acts only on bombs that existed when the level started.
        bombs = FindObjectsOfType<BoomBomb>();
    }
    /// <summary>
    /// Saves crystals immediately, so a crystal counts even if the level is then lost.
    /// </summary>
    public void CrystalPlus(){
            crystals++;
        PlayerPrefs.SetInt("crystals", crystals);
        crystalsTxt.text = crystals.ToString();
        crystalsTxt.gameObject.GetComponent<Animator>().SetTrigger("anim");
    }

    private bool sc = true;
    void Update()
    {
        // Moving floors exist only in these two variants. The visual pivot moves first and the
        // rigidbody floor is driven to match it through MoveRotation and MovePosition, so physics
        // contacts follow.
        if(GameController.gameController.version == Vers.bb1ControldAndLevels||GameController.gameController.version == Vers.bb1)
        {
            if(li.rotation==Rotation.yes){
                // speed is in degrees per frame, not per second, so the spin rate depends on frame
                // rate.
                invRot.Rotate(new Vector3(0,li.speed,0));
                planeFloor.MoveRotation(invRot.rotation);
            }
            if(li.move == Move.vertical)
            {
                // PingPong swings the floor between 0 and range along z, for example from 0 to 0.3
                // and back at the default settings.
                invRot.position= new Vector3(0, 0, Mathf.PingPong(Time.time * li.moveSpeed, li.range));
                planeFloor.MovePosition(invRot.position);
            }
            else if(li.move == Move.horizontal){
                invRot.position = new Vector3(Mathf.PingPong(Time.time * li.moveSpeed, li.range), 0, 0);
                planeFloor.MovePosition(invRot.position);
            }
        }
        // Holding A clears every saved pref, and holding M adds a crystal each frame.
        if (Input.GetKey(KeyCode.A))
        {
            PlayerPrefs.DeleteAll();
        }
        if(Input.GetKey(KeyCode.M)){
            CrystalPlus();
        }
        // Eases the score text back to normal size after CubeAdd enlarges it.
        currentScore.transform.localScale = Vector3.Lerp(currentScore.transform.localScale,normalSize,Time.deltaTime*5);
    }

    /// <summary>
    /// Clears sCorutine 0.05 seconds after it starts.
    /// </summary>
    IEnumerator SoundCor()
    {
        yield return new WaitForSeconds(0.05f);
           
        sCorutine = null;

    }
    int rangeCube = 0;
    bool rangeModeActive = false;
    /// <summary>
    /// Lowers rangeCube by 1 every 0.1 seconds until range mode turns on. Net entries beyond 10 per
    /// second therefore build up, and passing 50 triggers it in OnTriggerEnter.
    /// </summary>
    IEnumerator Range(){
        
        while(!rangeModeActive){
                if(rangeCube>0)
                rangeCube--;
        yield return new WaitForSeconds(0.1f);
        }
    }   
    
    /// <summary>
    /// Gives each cached bomb the level's blast radius before setting it off.
    /// </summary>
    public void  BombBang()
    {
        foreach (var item in bombs)
        {
        item.radius = li.radiusOfBoom;
        item.Boom();
        }
    } 
    bool oneShake = false;
    /// <summary>
    /// This trigger is the hole's collection zone. The bb1Closed variant ignores it on entry and
    /// exit.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(GameController.gameController.version==Vers.bb1Closed)
            return;
        if(other.tag == "power")
        {
            BombBang();
        }
        if (other.tag == "Player" || other.tag == "coin" || other.tag == "Bomb" || other.tag == "power")
        {
            if(GameController.gameController.version==Vers.bb2){
                rangeCube++;
                // bb2 only: once 50 more entries than the decay has removed are counted, the
                // magnet's range mode turns on, once.
                if(rangeCube>50&&!rangeModeActive){
                    FindObjectOfType<Magnite>().RangeActive = true;
                    rangeModeActive = true;
                }
            }
            // Cube particles spawn only while fewer than 6 children are attached, which limits
            // live effects. Coins, bombs and power items always spawn one.
            if (transform.childCount < 6 || other.tag == "coin" || other.tag == "Bomb" || other.tag == "power")
            {
                
                ParticleSystem sp = Instantiate(ps, transform);
                
                if(other.tag != "power")
                    sp.GetComponent<ParticleSystemRenderer>().material = other.GetComponent<MeshRenderer>().material;
                else
                    sp.GetComponent<ParticleSystemRenderer>().material = other.transform.GetChild(0).GetComponent<MeshRenderer>().material;
                    
                sp.transform.localPosition = particlePos;
            }
            if (other.tag == "coin")
            {
                CrystalPlus();
                stolbPs.Play();
            }
            // A bomb ends the run at most once, and only while no win screen is shown and no loss
            // is recorded.
            if (other.tag == "Bomb"&&!Admins.ads.nextUI.activeSelf&&!Admins.ads.lose&&!oneShake)
            {
                Destroy(other.gameObject);
                if(Admins.ads.vibro)
                TapticManager.Notification(NotificationFeedback.Error);
                var rew = FindObjectOfType<Rewive>();
                // Without a ready video the lose screen follows directly; otherwise a revive ad is
                // offered. Both happen after 0.7 seconds.
                if (!AdsManager.instance.IsVideoReady())
                {
                StartCoroutine(PMS(0.7f));
                }
                else
                {
                    StartCoroutine(ADPMS(rew));
                }
                
                CameraShaker.Instance.ShakeOnce(3f,2f,0.1f,1f);
                oneShake = true;
            }
        }
    }
    /// <summary>
    /// Waits 0.7 seconds, records the loss and then shows the revive ad if no win or lose screen
    /// appeared meanwhile.
    /// </summary>
    IEnumerator ADPMS(Rewive rew)
    {
        yield return new WaitForSeconds(0.7f);
        Admins.ads.lose = true;
        if (!Admins.ads.nextUI.activeSelf && !Admins.ads.loseUI.activeSelf&&!Admins.ads.win)
        {
            rew.ShowAd();
        }
    }
    /// <summary>
    /// Shows the lose screen with no delay.
    /// </summary>
    public void PMSStarter(){
        StartCoroutine(PMS(0));
    }
    /// <summary>
    /// Records the loss, updates the best score and fills the lose screen's texts.
    /// </summary>
    IEnumerator PMS(float time)
    {
        yield return new WaitForSeconds(time);
        Admins.ads.lose = true;
            if (PlayerPrefs.GetFloat("bestScore") < score)
            {
                PlayerPrefs.SetFloat("bestScore", score);
            }
            loseBest.text = "Best: " + PlayerPrefs.GetFloat("bestScore");
            loseScore.text = score.ToString();
            // Percentage of cubes cleared, for example 30 of 40 gives "75", and none gives "0".
            loseCleared.text = "CLEANED: " + ((currentBlock / maxBlock) * 100).ToString("0.##") + "%";
            // Saved score resets to 0 on loss, so the total carried between levels is lost; a
            // level already won keeps it.
            if (!Admins.ads.win)
            PlayerPrefs.SetFloat("score", 0);
            if (!Admins.ads.nextUI.activeSelf && !Admins.ads.loseUI.activeSelf&&!Admins.ads.win)
            {
                
                VoodooSauce.ShowCrossPromo();
                countlose++;
                // countlose runs 1, 2, 3, 4, 5, then 0 on the sixth loss.
                if(countlose>5){
                    countlose = 0;
                }
                // Showing the UI is guarded so a win or an earlier lose screen is not replaced.
                Admins.ads.StartUISEt(false);
                Admins.ads.loseUI.SetActive(true);
                canvasAnimator.SetTrigger("menu");
                Admins.ads.ResetMenu();
            }
    }
    
    /// <summary>
    /// Each captured cube adds 10 points and a perfect count and enlarges the score text every
    /// time. Haptics and SpawnOne run only when no ScaleCh delay is running, so at most once per
    /// 0.1 seconds.
    /// </summary>
    public void CubeAdd()
    {
        PerfectManager.manager.AddPerfect();
        score += 10;
        currentScore.transform.localScale = x2Size;
        currentScore.text = score.ToString();
        if (cor == null)
        {
            if(Admins.ads.vibro)
            TapticManager.Impact(ImpactFeedback.Light);
            Admins.ads.SpawnOne();
            cor = StartCoroutine(ScaleCh());
        }
    }
   
    /// <summary>
    /// A cube counts as captured when it leaves the trigger, after falling through the hole.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if(GameController.gameController.version == Vers.bb1Closed)
                return;
            CubeAdd();
            currentBlock++;
            count--;
            revCount++;
            // Objects on layer 15 stay active after they are counted; the others are hidden.
            if (other.gameObject.layer != 15)
            {
                other.gameObject.SetActive(false);
            }
        
            // Win only when no cubes remain and no loss has been recorded.
            if (count < 1&&!Admins.ads.loseUI.activeSelf&&!Admins.ads.lose)
            {
                WinStart();
              
            }
        }
    }

    /// <summary>
    /// Marks the win and, except on bb2 and on every ninth level, preloads the next prefab. Level
    /// indices 8 and 17 give (level + 1) % 9 == 0, so they skip it.
    /// </summary>
    public void WinStart(){
            Admins.ads.win = true;
                endPs.Play();
                if ((PlayerPrefs.GetInt("level") + 1) % 9 != 0 && GameController.gameController.version != Vers.bb2)
                {
                    GameObject tempLevel = null;

                    if (GameController.gameController.version == Vers.bb1)
                    {
                        levels = AsyncArrays.async.levelsBB1.Length - 1;
                        studyCount = AsyncArrays.async.learnLevelsBB1.Length;
                        if ((PlayerPrefs.GetInt("fakeLevel2") - 1) < studyCount && level + 1 < studyCount)
                        {
                            // Preloads level + 1 while that is still a tutorial index.
                            tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB1/learnLevel/" + AsyncArrays.async.learnLevelsBB1[level + 1]) as GameObject);
                        }
                        else if (level < levels)
                        {
                            tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB1/" + AsyncArrays.async.levelsBB1[level + 1]) as GameObject);
                        }
                    }
                    else if(GameController.gameController.version == Vers.bb1ControldAndLevels||GameController.gameController.version == Vers.bb1Closed)
                    {
                        studyCount = AsyncArrays.async.learnLevelsBB3.Length;
                        levels = AsyncArrays.async.levelsBB3.Length-1;
                        if ((PlayerPrefs.GetInt("fakeLevel2") - 1) < studyCount && level + 1 < studyCount)
                        {
                            tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB2/learnLevel/" + AsyncArrays.async.learnLevelsBB3[level + 1]) as GameObject);
                        }
                        else if (level < levels)
                        {
                            tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB2/" + AsyncArrays.async.levelsBB3[level + 1]) as GameObject);
                        }
                    }
                    else if(GameController.gameController.version == Vers.bb1Big)
                    {
                        studyCount = AsyncArrays.async.BigLevels.Length;
                        levels = AsyncArrays.async.BigLevels.Length-1;
                        if ((PlayerPrefs.GetInt("fakeLevel2") - 1) < studyCount)
                        {
                            // After the last big level RestartNext wraps level to 0, so the first is
                            // preloaded.
                            tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB2/" + AsyncArrays.async.BigLevels[(level + 1) % AsyncArrays.async.BigLevels.Length]) as GameObject);
                        }
                        else if (level < levels)
                        {
                            tempLevel = Instantiate(Resources.Load("LevelPrefabs/LevelsBB2/" + AsyncArrays.async.BigLevels[level + 1]) as GameObject);
                        }
                    }
                    // Places the next level one plane distance further along z, where the camera
                    // animation in StartAnim moves to.
                    tempLevel.transform.position = new Vector3(tempLevel.transform.position.x,tempLevel.transform.position.y,tempLevel.transform.position.z+z);

                    foreach (var item in tempLevel.GetComponentsInChildren<ParticleSystem>())
                    {
                        // The preloaded level's particles stay stopped until the player arrives.
                        item.Stop();
                    } 
                    if(!tempLevel.GetComponent<LevelInfo>().bonus)
                    Admins.ads.SetMaterialParametrs(false);
                }
                StartCoroutine(Win());
    }
    /// <summary>
    /// Uses the same variant and ninth-level test as WinStart. The camera animation runs only in
    /// the case where a next level was preloaded, and the other cases restart through Admins.ads.
    /// </summary>
    public void StartAnim()
    {
        if (GameController.gameController.version == Vers.bb2)
        {
            Admins.ads.RestartNext();
        }
        else if ((PlayerPrefs.GetInt("level") + 1) % 9 != 0)
        {
            moveCamPar = true;
            camAnimator.SetTrigger("play");
            AdsManager.instance.ShowInterstitial();
            Admins.ads.nextUI.SetActive(false);
        }
        else
        {
            Admins.ads.RestartNext2();
        }


        VoodooSauce.HideCrossPromo();
    }

    /// <summary>
    /// After one second, saves score as the carry-over total, updates the best score, clears
    /// countlose and shows the next screen.
    /// </summary>
    IEnumerator Win()
    {
        yield return new WaitForSeconds(1f);
        if(GameController.gameController.version == Vers.bb1ControldAndLevels||GameController.gameController.version == Vers.bb2)
        endKonfeti.Play();
        if(Admins.ads.vibro)
        TapticManager.Notification(NotificationFeedback.Success);
        numlevel.text = "Level " + PlayerPrefs.GetInt("fakelevel");
        if (PlayerPrefs.GetFloat("bestScore") < score)
        {
            PlayerPrefs.SetFloat("bestScore", score);
        }
        bestScore.text = "Best: " + PlayerPrefs.GetFloat("bestScore");
        scoreTxt.text = score.ToString();
        PlayerPrefs.SetFloat("score", score);
        countlose = 0;
        VoodooSauce.ShowCrossPromo();
        Admins.ads.nextUI.SetActive(true);
    }

    /// <summary>
    /// Clears cor after 0.1 seconds, which opens CubeAdd's haptic and spawn gate again.
    /// </summary>
    IEnumerator ScaleCh()
    {
        yield return new WaitForSeconds(0.1f);
        cor = null;
    }

}
