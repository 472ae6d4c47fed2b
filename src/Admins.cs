/*
 * Runs a scene's menu and level flow: Start sets up visuals, PlayerPrefs defaults and either the
 * start UI or the game view, and the public methods page the menu, load the game scene behind a
 * progress bar, and restart, advance or step back a level. Level progress is kept in PlayerPrefs
 * keys ("fakeLevel2", "fakelevel", "level", "scene", "scene2", "plusScene") and in the static
 * LevelBased.level. The Restart methods change these values and then load a scene, and the next
 * Start reads the new values. The static isMenu survives reloads and decides whether Start shows
 * the menu or goes straight to play, and the static ads instance lets other scripts read lose, win
 * and move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Admins : MonoBehaviour
{
    public float shininess = 1.0f;
    public float ambient = 1.0f;
    public float global = 1.0f;
    /// <summary>
    /// Destroyed in Start when the SDK reports that GDPR does not apply to the player.
    /// </summary>
    public GameObject rgpd;


    [Header("ColorBlock Settings")]
    public Material[] blocksMaterial;
    public Material bombTransparent, detorMaterial;
    public Color diffuseMaterialColor, semishadowMaterialColor, specularMaterialColor;
    public Color diffuseMaterialColor2, semishadowMaterialColor2, specularMaterialColor2;
    public Color diffuseMaterialColor3, semishadowMaterialColor3, specularMaterialColor3;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Restart sets it true so the next Start
    /// shows the start UI, while RestartLose, RestartNext, RestartPrev and RestartNext2 set it
    /// false so the reloaded scene opens in the game view.
    /// </summary>
    static bool isMenu = true;

    [Header("other")]
    public GameObject plusScore, canvas;
    public GameObject startUI;
    public GameObject bg;
    public Transform pages, firstPage, secondPage, thirdPage;
    public GameObject menu, game;
    /// <summary>
    /// Page transform matching page, set by Start, PageRight and PageLeft.
    /// </summary>
    Transform posPage;


    public GameObject rightArrow, leftArrow;

    /// <summary>
    /// Menu page number, kept between 1 and 3 by PageRight and PageLeft.
    /// </summary>
    int page = 1;
    /// <summary>
    /// Set in Awake to the most recently woken instance; Control reads lose, win and move through
    /// it.
    /// </summary>
    public static Admins ads;

    /// <summary>
    /// Control moves the player only while move is true and neither lose nor win is set; SetMove
    /// turns move on.
    /// </summary>
    public bool lose, win, move;
    public GameObject loseUI, nextUI;
    public bool sound, vibro;

    public bool detonatorRun;

    public ShopSystem ss;
    /// <summary>
    /// Either 0 or 1 and added to the scene number in the Restart methods; it becomes 1 once the
    /// study levels are finished.
    /// </summary>
    int plusScene = 0;
    public bool newUpdate;


    public Image loadImg;
    public GameObject loadScreen;
    /// <summary>
    /// False in the bb1Closed version and true otherwise, and set only outside the Maps scene.
    /// </summary>
    [HideInInspector] public bool pulse;

    public GameObject holeApart;
    public GameObject holeClosed;

    public Text crystalsTxt;
    public Color colorForText;
    private void Awake()
    {

        ads = this;

    }

    private void Start()
    {

        // The Maps scene skips the version-specific hole and pulse setup.
        if (SceneManager.GetActiveScene().name != "Maps")
        {
            if (GameController.gameController.version == Vers.bb1Closed)
            {
                holeClosed.SetActive(true);
                holeApart.SetActive(false);
            }
            if (GameController.gameController.version == Vers.bb1Closed)
            {
                pulse = false;
            }
            else
            {
                pulse = true;
            }
        }
        // Seeds fakeLevel2 at 1 so that fakeLevel2 - 1 in RestartNext counts finished levels: with
        // studyCount 3, the third RestartNext takes it from 3 to 4, and 4 - 1 == 3 triggers the
        // switch to the main levels.
        if (!PlayerPrefs.HasKey("fakeLevel2"))
        {
            PlayerPrefs.SetInt("fakeLevel2", 1);
        }

        ss.CheckToBuy();

        // Only the presence of the key matters, so any stored value, including 0, gives plusScene
        // 1.
        if (!PlayerPrefs.HasKey("plusScene"))
            plusScene = 0;
        else
        {
            plusScene = 1;
        }

        detonatorRun = true;
        posPage = firstPage;
        Application.targetFrameRate = 60;
        if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            crystalsTxt.text = PlayerPrefs.GetInt("crystals").ToString();
        }
        // Build index 3 always shows the start UI; in other scenes isMenu decides between the menu
        // and the game view.
        if (!isMenu && SceneManager.GetActiveScene().buildIndex != 3)
        {
            SetMenu();
        }
        else
        {
            StartUISEt(true);
            VoodooSauce.ShowCrossPromo();
        }
        // The callback may run later; when GDPR does not apply, the rgpd object is removed.
        VoodooSauce.RequestGdprApplicability(is_applicable =>
        {
            if (!is_applicable)
            {
                Destroy(rgpd);
            }

        });
    }
    /// <summary>
    /// Creates a plus-score popup under canvas, shifted horizontally and placed at local y 0;
    /// Random.Range with int arguments returns -20 to 19, so the shift is a whole number.
    /// </summary>
    public void SpawnOne()
    {
        GameObject plus = Instantiate(plusScore, canvas.transform);
        float x = UnityEngine.Random.Range(-20, 20);
        plus.transform.localPosition = new Vector2(plus.transform.localPosition.x + x, 0);
    }
    /// <summary>
    /// Gives every active object tagged Player the same material.
    /// </summary>
    public void SetMaterialParametrs(Material col)
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject o in objs)
        {
            o.GetComponent<MeshRenderer>().material = col;
        }
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            SpawnOne();
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            asource.Play();
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            SceneManager.LoadScene(0);
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            PlayerPrefs.SetInt("fakeLevel2", 120);
            PlayerPrefs.SetInt("fakelevel", 120);
            PlayerPrefs.SetInt("level", 110);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            RestartNext();
            // LoadScene finishes at the next frame, so clearing arr after the call still makes the
            // reloaded scene roll fresh block colours.
            Admins.arr = null;
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            Debug.Log("WORLD: " + PlayerPrefs.GetInt("world") + " fakeLevel: " + PlayerPrefs.GetInt("fakelevel") + " level " + PlayerPrefs.GetInt("level"));
        }
    }
    /// <summary>
    /// One colour index from 0 to 2 per Player-tagged block; it is static so a reload can repaint
    /// the same pattern, and null forces new colours.
    /// </summary>
    public static int[] arr;
    /// <summary>
    /// With paintRandom false or arr null, it rolls an index from 0 to 2 for each block (the int
    /// overload excludes 3), stores it in arr and applies RoomS.inst.blocksMaterial at that index.
    /// Otherwise it reapplies the stored indices in the order the blocks are found, so the pattern
    /// repeats only while the same blocks come back in the same order.
    /// </summary>
    public void SetMaterialParametrs(bool paintRandom)
    {
        try
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
            if (!paintRandom || arr == null)
            {
                Admins.arr = new int[objs.Length];
                int i = 0;
                foreach (GameObject o in objs)
                {
                    int a = UnityEngine.Random.Range(0, 3);
                    Admins.arr[i] = a;
                    o.GetComponent<MeshRenderer>().material = RoomS.inst.blocksMaterial[a];
                    i++;
                }
            }
            else
            {
                int i = 0;
                foreach (GameObject o in objs)
                {
                    o.GetComponent<MeshRenderer>().material = RoomS.inst.blocksMaterial[arr[i]];
                    i++;
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }
    public void StartUISEt(bool set)
    {
        startUI.SetActive(set);
    }
    public void HideCross()
    {
        VoodooSauce.HideCrossPromo();
    }
    public void ShowCross()
    {
        VoodooSauce.ShowCrossPromo();
    }
    /// <summary>
    /// Switches from the menu to the game view.
    /// </summary>
    public void SetMenu()
    {
        StartUISEt(false);
        bg.SetActive(false);
        menu.SetActive(false);
        game.SetActive(true);
    }
    public void ResetMenu()
    {
        bg.SetActive(true);
        menu.SetActive(true);
    }
    public AudioSource asource;
    public void SoundPlay()
    {
        asource.Play();
    }
    /// <summary>
    /// Starts play: Control moves the player only after this call, and the cross promo is hidden.
    /// </summary>
    public void SetMove()
    {
        move = true;
        VoodooSauce.HideCrossPromo();
    }
    #region PAGE
    /// <summary>
    /// At most page 3; reaching page 2 shows the left arrow and reaching page 3 hides the right
    /// arrow, and further calls stay on page 3.
    /// </summary>
    public void PageRight()
    {
        if (page < 3) page++;
        if (page == 1)
        {
            posPage = firstPage;

        }
        else if (page == 2)
        {
            posPage = secondPage;

            leftArrow.SetActive(true);
        }
        else if (page == 3)
        {
            posPage = thirdPage;
            rightArrow.SetActive(false);
        }
    }
    /// <summary>
    /// At least page 1; reaching page 1 hides the left arrow and reaching page 2 shows the right
    /// arrow again.
    /// </summary>
    public void PageLeft()
    {
        if (page > 1) page--;
        if (page == 1)
        {
            posPage = firstPage;
            leftArrow.SetActive(false);
        }
        else if (page == 2)
        {
            posPage = secondPage;
            rightArrow.SetActive(true);
        }
        else if (page == 3)
        {
            posPage = thirdPage;
        }
    }

    #endregion
    public void Play()
    {
        loadScreen.SetActive(true);
        StartCoroutine(SceneLoader());
    }

    /// <summary>
    /// Each frame the bar moves a deltaTime fraction of the gap to the load progress, so it lags
    /// behind: at 60 fps, fill 0 and progress 0.5 give about 0.0083.
    /// </summary>
    IEnumerator SceneLoader()
    {
        AsyncOperation ao = SceneManager.LoadSceneAsync(1);
        while (!ao.isDone)
        {
            yield return new WaitForEndOfFrame();
            loadImg.fillAmount = Mathf.Lerp(loadImg.fillAmount, ao.progress, Time.deltaTime);
            Debug.Log(ao.progress);
        }
    }
    /// <summary>
    /// A non-zero "v" value loads build index 3; otherwise the current scene reloads, and in both
    /// cases the menu is shown.
    /// </summary>
    public void Restart()
    {
        if (PlayerPrefs.GetInt("v") != 0)
        {


            isMenu = true;
            SceneManager.LoadScene(3);
        }
        else
        {
            isMenu = true;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
    /// <summary>
    /// Retries the same level with new colours, because arr is cleared, and skips the menu; an
    /// interstitial is shown first, and the level counters stay the same.
    /// </summary>
    public void RestartLose()
    {
        arr = null;
        isMenu = false;
        AdsManager.instance.ShowInterstitial();
        VoodooSauce.HideCrossPromo();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    /// <summary>
    /// Wipes all saved progress; LevelBased.level is static, so setting it after the LoadScene call
    /// still reaches the reloaded scene.
    /// </summary>
    public void RestartZero()
    {


        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        LevelBased.level = 0;
    }
    /// <summary>
    /// Advances one level: it bumps fakeLevel2, LevelBased.level and fakelevel, reports the level,
    /// then applies the study switch, the wrap at levels, and the scene change on every ninth level
    /// before reloading the current scene.
    /// </summary>
    public void RestartNext()
    {
        PlayerPrefs.SetInt("fakeLevel2", PlayerPrefs.GetInt("fakeLevel2") + 1);
        isMenu = false;
        LevelBased.level++;
        // The event holds the fakelevel value from before the increment.
        var ev = new Dictionary<string, object>
{
    {"Level", PlayerPrefs.GetInt("fakelevel")},

};
        PlayerPrefs.SetInt("fakelevel", PlayerPrefs.GetInt("fakelevel") + 1);

        VoodooSauce.TrackCustomEvent("Level Passed", ev);
        VoodooSauce.OnGameFinished(true, PlayerPrefs.GetFloat("score"));

        // When the finished levels equal studyCount, play moves from the study levels to the main
        // levels: the level is reset to 0, plusScene becomes 1, and scene and scene2 become 1.
        if (PlayerPrefs.GetInt("fakeLevel2") - 1 == LevelBased.studyCount)
        {

            LevelBased.level = 0;
            PlayerPrefs.SetInt("level", LevelBased.level);



            PlayerPrefs.SetInt("plusScene", 1);
            plusScene = 1;
            PlayerPrefs.SetInt("scene2", 1);
            PlayerPrefs.SetInt("scene", 1);


        }

        PlayerPrefs.SetInt("level", LevelBased.level);
        // The last playable level is levels - 1: with levels 27, moving to level 27 gives 28 > 27,
        // so play wraps to 0.
        if (LevelBased.level + 1 > LevelBased.levels)
        {
            LevelBased.level = 0;
            PlayerPrefs.SetInt("level", LevelBased.level);
        }
        if (!PlayerPrefs.HasKey("scene"))
        {
            PlayerPrefs.SetInt("scene", 0);
        }

        int scene = PlayerPrefs.GetInt("scene");
        // Levels 0, 9, 18 and so on start a new scene: level 18 with plusScene 1 stores 18 / 9 + 1
        // = 3 in scene and scene2, and arr is cleared so the new scene gets new colours.
        if (PlayerPrefs.GetInt("level") % 9 == 0)
        {
            Admins.arr = null;
            scene = PlayerPrefs.GetInt("level") / 9;
            PlayerPrefs.SetInt("scene2", scene + plusScene);
            PlayerPrefs.SetInt("scene", scene + plusScene);
        }
        // Only scene2 wraps to 0 past 12; the "scene" key keeps its value.
        if (PlayerPrefs.GetInt("scene2") > 12)
        {
            PlayerPrefs.SetInt("scene2", 0);
            scene = 0;
        }


        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);


    }

    /// <summary>
    /// Runs the same steps as RestartNext with the counters moving down; LevelBased.level stops at
    /// 0, and the same analytics calls are sent.
    /// </summary>
    public void RestartPrev()
    {
        PlayerPrefs.SetInt("fakeLevel2", PlayerPrefs.GetInt("fakeLevel2") - 1);
        isMenu = false;
        if (LevelBased.level > 0)
            LevelBased.level--;
        var ev = new Dictionary<string, object>
{
    {"Level", PlayerPrefs.GetInt("fakelevel")},

};

        PlayerPrefs.SetInt("fakelevel", PlayerPrefs.GetInt("fakelevel") - 1);

        VoodooSauce.TrackCustomEvent("Level Passed", ev);
        VoodooSauce.OnGameFinished(true, PlayerPrefs.GetFloat("score"));

        if (PlayerPrefs.GetInt("fakeLevel2") - 1 == LevelBased.studyCount)
        {

            LevelBased.level = 0;
            PlayerPrefs.SetInt("level", LevelBased.level);



            PlayerPrefs.SetInt("plusScene", 1);
            plusScene = 1;
            PlayerPrefs.SetInt("scene2", 1);
            PlayerPrefs.SetInt("scene", 1);


        }

        PlayerPrefs.SetInt("level", LevelBased.level);
        if (LevelBased.level + 1 > LevelBased.levels)
        {
            LevelBased.level = 0;
            PlayerPrefs.SetInt("level", LevelBased.level);
        }
        if (!PlayerPrefs.HasKey("scene"))
        {
            PlayerPrefs.SetInt("scene", 0);
        }

        int scene = PlayerPrefs.GetInt("scene");
        if (PlayerPrefs.GetInt("level") % 9 == 0)
        {
            Admins.arr = null;
            scene = PlayerPrefs.GetInt("level") / 9;
            PlayerPrefs.SetInt("scene2", scene + plusScene);
            PlayerPrefs.SetInt("scene", scene + plusScene);
        }
        if (PlayerPrefs.GetInt("scene2") > 12)
        {
            PlayerPrefs.SetInt("scene2", 0);
            scene = 0;
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }



    /// <summary>
    /// Same steps as RestartNext, but the level wraps only when it is above levels, and it loads
    /// build index 3 instead of the current scene.
    /// </summary>
    public void RestartNext2()
    {
        PlayerPrefs.SetInt("fakeLevel2", PlayerPrefs.GetInt("fakeLevel2") + 1);
        isMenu = false;
        LevelBased.level++;
        var ev = new Dictionary<string, object>
{
    {"Level", PlayerPrefs.GetInt("fakelevel")},

};
        PlayerPrefs.SetInt("fakelevel", PlayerPrefs.GetInt("fakelevel") + 1);

        VoodooSauce.TrackCustomEvent("Level Passed", ev);
        VoodooSauce.OnGameFinished(true, PlayerPrefs.GetFloat("score"));

        if (PlayerPrefs.GetInt("fakeLevel2") - 1 == LevelBased.studyCount)
        {

            LevelBased.level = 0;
            PlayerPrefs.SetInt("level", LevelBased.level);



            PlayerPrefs.SetInt("plusScene", 1);
            plusScene = 1;
            PlayerPrefs.SetInt("scene2", 1);
            PlayerPrefs.SetInt("scene", 1);
            Debug.Log("SceneChange");

        }

        PlayerPrefs.SetInt("level", LevelBased.level);
        // With levels 27, level 27 is kept and level 28 wraps to 0.
        if (LevelBased.level > LevelBased.levels)
        {
            LevelBased.level = 0;
            PlayerPrefs.SetInt("level", LevelBased.level);
        }
        if (!PlayerPrefs.HasKey("scene"))
        {
            PlayerPrefs.SetInt("scene", 0);
        }

        int scene = PlayerPrefs.GetInt("scene");
        if (PlayerPrefs.GetInt("level") % 9 == 0)
        {
            Admins.arr = null;
            scene = PlayerPrefs.GetInt("level") / 9;
            PlayerPrefs.SetInt("scene2", scene + plusScene);
            PlayerPrefs.SetInt("scene", scene + plusScene);
        }
        if (PlayerPrefs.GetInt("scene2") > 12)
        {
            PlayerPrefs.SetInt("scene2", 0);
            scene = 0;
        }

        SceneManager.LoadScene(3);


    }

}
