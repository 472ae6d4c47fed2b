/*
 * Drives the main game through Play's helpers and checks what a player would see or what gets
 * saved. Each test starts a scene, mostly scene 3, with a saved variant and saved key/value pairs.
 * It then feeds Run scripted frames, trigger contacts, clicks, keys and mouse drags, or calls
 * objects such as Admins.ads directly. The asserts read active objects, texts, materials,
 * positions, PlayerPrefs values and the console lines collected in Log. Many results appear only
 * after a set number of frames, so the frame counts in the scripts matter.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The main game, scenes 1 and 3, through the example's scenes and the frame loop.</summary>
public class GameTests
{
    /// <summary>
    /// Three exits from the Hole swallow the three cubes of the levels used here, and most of the
    /// win paths below start with it.
    /// </summary>
    static void SwallowAll() => Run("exit Hole Cube1", "exit Hole Cube2", "exit Hole Cube3");

    [Fact]
    public void G2_SavedVariantSetsVersionAndLayout()
    {
        // Each pair is a saved variant and the version GameController takes from it; variants 1
        // and 4 are checked apart because they also change the layout.
        foreach (var (v, version) in new[] { (0, Vers.bb1), (2, Vers.bb1ControldAndLevels), (3, Vers.defaultGo), (5, Vers.bb1Closed), (6, Vers.bb1Big) })
        {
            Start(3, v);
            Assert.Equal(version, GameController.gameController.version);
        }
        // Variant 4 switches to the Go camera: a field of view of 61, an 8-degree tilt on
        // CameraParent and the GoCamera mesh.
        Start(3, 4);
        Assert.Equal((61f, new Vector3(8, 0, 0)), (Camera.main.fieldOfView, Find("CameraParent").transform.localEulerAngles));
        Assert.Equal("GoCamera", Get<MeshFilter>("GoMesh2").sharedMesh.name);
        // Variant 1 gives the BB2 version with its own layout, no fog, the camera Animator off and
        // a fixed camera position.
        Start(3, 1);
        Assert.Equal((Vers.bb2, false, true, false, false), (GameController.gameController.version, Active("BB1Layout"), Active("BB2Layout"), RenderSettings.fog, Get<Animator>("MainCamera").enabled));
        Assert.Equal(new Vector3(0, 15.7f, -13.29f), Find("MainCamera").transform.position);
    }

    [Fact]
    public void G3_LevelLoadsPrefabTextsAndMaterials()
    {
        // Level 3 with fakeLevel2 at 4 loads the Bonus prefab, plays the bonus animation once and
        // reports the game start to VoodooSauce.
        Start(3, 2, false, ("level", 3), ("fakeLevel2", 4), ("fakelevel", 4), ("crystals", 7));
        Assert.NotNull(Find("Bonus(Clone)"));
        Assert.Equal(("Level 4", "500"), (Text("LevelStart"), Text("Crystals")));
        Assert.Equal(1, Get<Animation>("BonusLevel").plays);
        Assert.Contains("VoodooSauce: game started", Log.ToString());
        Start(3, 2, false, ("level", 1), ("fakeLevel2", 2));
        Assert.StartsWith("Blocks", Get<MeshRenderer>("Cube1").material.name);
        Assert.NotNull(Get<Pulse>("Bomb"));
    }

    [Fact]
    public void G3_TutorialListGivesWayToRegularLevels()
    {
        // The saved level picks the prefab: level 1 gives Bomb, level 2 gives Bonus, and level 3
        // on variant 1 gives Rotate.
        Start(3, 2, false, ("level", 1), ("fakeLevel2", 2));
        Assert.NotNull(Find("Bomb(Clone)"));
        Start(3, 2, false, ("level", 2), ("fakeLevel2", 10));
        Assert.NotNull(Find("Bonus(Clone)"));
        Start(3, 1, false, ("level", 3), ("fakeLevel2", 12));
        Assert.NotNull(Find("Rotate(Clone)"));
    }

    [Fact]
    public void G4_MenuPagesMoveAndPlayLoadsSceneOne()
    {
        Start();
        Assert.Equal((true, false), (Active("StartUI"), Active("LeftArrow")));
        // Two moves right reach the last page, where the right arrow hides and the left one shows;
        // two moves left return to the first page.
        Run("click Admins PageRight", "click Admins PageRight");
        Assert.Equal((true, false), (Active("LeftArrow"), Active("RightArrow")));
        Run("click Admins PageLeft", "click Admins PageLeft");
        Assert.Equal((false, true), (Active("LeftArrow"), Active("RightArrow")));
        Run("click Admins SetMove");
        Assert.True(Admins.ads.move);
        // The load bar has started after 5 frames and scene 1 is active after 10, in step with
        // SceneManager's 0.1 progress per frame.
        Run("click Admins Play", "frames 5");
        Assert.True(Get<Image>("LoadBar").fillAmount > 0);
        Run("frames 5");
        Assert.Equal(1, SceneIndex);
        Assert.Throws<System.ArgumentException>(() => Find("Consent"));
    }

    [Fact]
    public void G5_HoleFollowsTheDragWithinItsBounds()
    {
        Start(3, 0);
        // SetMove turns on drag control; moving the mouse 100 pixels right and up over 40 frames
        // carries the hole to positive x and z.
        Run("click Admins SetMove", "mouse 540 960", "press", "frames 1", "mouse 640 1060", "frames 40");
        var moved = Find("Hole").transform.position;
        Assert.True(moved.x > 0.3f && moved.z > 0.3f);
        Run("release");
    }

    [Fact]
    public void G5_BoundsAreRectangularOrElliptical()
    {
        // Variant 0 leaves the target at (3.5, 0, 4), which the test reads as rectangular bounds;
        // variants 2 and 5 pull it back, which it reads as elliptical ones.
        foreach (var (v, stays) in new[] { (0, true), (2, false), (5, false) })
        {
            Start(3, v);
            Run("click Admins SetMove", "frames 1");
            Find("HoleTarget").transform.position = new Vector3(3.5f, 0, 4);
            Run("frames 1");
            Assert.Equal(stays, Find("HoleTarget").transform.position.x == 3.5f);
        }
        Start(3, 0);
        Run("click Admins SetMove", "frames 1");
        // With the target at x 3.9, a drag 460 pixels further right still leaves it at 3.9.
        Find("HoleTarget").transform.position = new Vector3(3.9f, 0, 0);
        Run("frames 1", "mouse 540 960", "press", "frames 1", "mouse 1000 960", "frames 1", "release");
        Assert.Equal(3.9f, Find("HoleTarget").transform.position.x);
    }

    [Fact]
    public void G5_RingPinsTheTarget()
    {
        Start();
        // After entering RingIn, staying in the Ring snaps the target back to the origin wherever
        // it was placed.
        Run("enter Hole RingIn");
        Find("HoleTarget").transform.position = new Vector3(2, 0, 2);
        Run("stay Hole Ring");
        Assert.Equal(Vector3.zero, Find("HoleTarget").transform.position);
    }

    [Fact]
    public void G6_SwallowedPiecesScoreAndCoinsCount()
    {
        Start();
        // The coin adds one crystal (500 to 501). The cube adds 10 points and hides itself, and
        // the swallow starts the coin particles, a score popup and one Swallow particle system on
        // the hole.
        Run("enter Hole Coin", "exit Hole Cube1", "frames 1");
        Assert.Equal(("10", "501", false), (Text("Score"), Text("Crystals"), Active("Cube1")));
        Assert.True(Get<ParticleSystem>("CoinParticles").isPlaying);
        Assert.NotNull(Find("PlusScore(Clone)"));
        Assert.Equal(1, Find("Hole").GetComponentsInChildren<ParticleSystem>().Count(p => p.name.StartsWith("Swallow")));
        // The Container's Change trigger moves Cube2 to layer 9 while it is inside and back to
        // layer 8 on exit.
        Run("enter Container Change");
        Assert.Equal(9, Find("Cube2").layer);
        Run("exit Container Change");
        Assert.Equal(8, Find("Cube2").layer);
    }

    [Fact]
    public void G6_PerfectShowsAfterTenPiecesInARow()
    {
        Start();
        for (int i = 0; i < 9; i++) PerfectManager.manager.AddPerfect();
        Assert.False(Active("Perfect"));
        // After the 60-frame pause, one more perfect does not complete a run of ten, so the pause
        // restarts the count. The nine after it make ten and show Perfect, which hides again
        // within 61 frames.
        Run("frames 60");
        PerfectManager.manager.AddPerfect();
        Assert.False(Active("Perfect"));
        for (int i = 0; i < 9; i++) PerfectManager.manager.AddPerfect();
        Assert.True(Active("Perfect"));
        Run("frames 61");
        Assert.False(Active("Perfect"));
    }

    [Fact]
    public void G6_ClosedContainerCountsAndWins()
    {
        Start(3, 5);
        // On variant 5, a cube leaving the hole scores nothing. It counts when it enters the
        // Container, where it is tagged PlayerInside and scaled to 0.88, and a second entry adds
        // nothing.
        Run("exit Hole Cube1");
        Assert.Equal("0", Text("Score"));
        Run("enter Container Change");
        Assert.Equal(("10", "PlayerInside", 0.88f), (Text("Score"), Find("Cube1").tag, Find("Cube1").transform.localScale.x));
        Run("enter Container Change");
        Assert.Equal("10", Text("Score"));
        // The other two cubes enter through their first child, and after that the level is won; a
        // cube that then leaves ClosedBounds is put back at (0, -2, 0).
        foreach (var cube in new[] { "Cube2", "Cube3" }) Engine.Contact("OnTriggerEnter", Find("Container"), Find(cube).transform.GetChild(0).gameObject);
        Assert.True(Admins.ads.win);
        Find("Cube1").transform.position = new Vector3(5, 5, 5);
        Run("exit ClosedBounds Cube1");
        Assert.Equal(new Vector3(0, -2, 0), Find("Cube1").transform.position);
    }

    [Fact]
    public void G7_MagnetPullsAndBurstStartsFever()
    {
        Start(3, 1);
        // On variant 1 the magnet pulls a cube inside the container, and 51 coins start fever with
        // a 1.9 magnet and its particles; all three return to normal within 260 frames.
        Run("enter Container Change", "stay Magnet Cube1", "frames 1");
        Assert.True(Get<Rigidbody>("Cube1").velocity.magnitude > 0);
        for (int i = 0; i < 51; i++) Run("enter Hole Coin");
        Assert.Equal((1.9f, true, true), (Find("Magnet").transform.localScale.x, Active("MagnetParticles"), Active("Fever")));
        Run("frames 260");
        Assert.Equal((1.3f, false, false), (Find("Magnet").transform.localScale.x, Active("MagnetParticles"), Active("Fever")));
    }

    [Fact]
    public void G8_WinPreloadsTheNextLevelAndNextReloads()
    {
        Start();
        SwallowAll();
        // The win preloads the next level, whose bomb sits 40 units ahead on z, before the win
        // screen shows.
        Assert.Equal(40f, Find("Bomb(Clone)").transform.position.z);
        Run("frames 61");
        Assert.Equal((true, "Level 1", "Best: 30"), (Active("NextUI"), Text("NumLevel"), Text("BestScore")));
        Run("click Hole StartAnim");
        Assert.Equal(("play", false), (Get<Animator>("MainCamera").lastTrigger, Active("NextUI")));
        // After one cleared level, Reload saves level 1 and both fake counters at 2, keeps the 30
        // points as score and logs Level Passed for level 1.
        Run("click NextButton Reload", "frames 2");
        Assert.Equal((2, 2, 1, 30f), (PlayerPrefs.GetInt("fakelevel"), PlayerPrefs.GetInt("fakeLevel2"), PlayerPrefs.GetInt("level"), PlayerPrefs.GetFloat("score")));
        Assert.Contains("event Level Passed {Level: 1}", Log.ToString());
    }

    [Fact]
    public void G8_NinthLevelSkipsPreloadAndStartAnimRestarts()
    {
        // At level 8 no preload is done. StartAnim sets level back to 0, sets scene2 and plusScene
        // to 1, and reloads scene 3.
        Start(3, 2, false, ("level", 8), ("fakeLevel2", 9));
        SwallowAll();
        Run("frames 61", "click Hole StartAnim", "frames 1");
        Assert.Equal((0, 1, 1, 3), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("scene2"), PlayerPrefs.GetInt("plusScene"), SceneIndex));
    }

    [Fact]
    public void G8_LastBigLevelPreloadsTheFirst()
    {
        // Level 114 on variant 6 preloads the first level, so two LevelInfo objects exist while
        // the win screen shows.
        Start(3, 6, false, ("level", 114), ("fakeLevel2", 115));
        SwallowAll();
        Run("frames 61");
        Assert.Equal((true, 2), (Active("NextUI"), Object.FindObjectsOfType<LevelInfo>().Length));
    }

    [Fact]
    public void G8_WinIsBlockedByALoss()
    {
        Start(3, 2, false, ("level", 1), ("fakeLevel2", 2));
        // With rewarded video off, the bomb reaches LoseUI within these frames; G10 keeps video on
        // and gets the revive window 43 frames after the bomb.
        VoodooSauce.rewardedVideoAvailable = false;
        Run("enter Hole Bomb", "frames 43");
        SwallowAll();
        Run("frames 61");
        Assert.Equal((false, true), (Admins.ads.win, Active("LoseUI")));
        Start(3, 2, false, ("level", 1), ("fakeLevel2", 2));
        VoodooSauce.rewardedVideoAvailable = false;
        SwallowAll();
        // Here the clear comes 30 frames ahead of the bomb, so the win stands, no lose screen
        // appears and the 30 points are saved.
        Run("frames 30", "enter Hole Bomb", "frames 61");
        Assert.Equal((true, false, 30f), (Active("NextUI"), Active("LoseUI"), PlayerPrefs.GetFloat("score")));
    }

    [Fact]
    public void G9_BombShakesAndShowsTheLoseScreen()
    {
        Start(3, 2, false, ("level", 1), ("fakeLevel2", 2));
        VoodooSauce.rewardedVideoAvailable = false;
        // The loss clears the saved score of 20 to 0; one cube of three gives 33.33% cleaned and a
        // score of 10.
        PlayerPrefs.SetFloat("score", 20);
        Run("exit Hole Cube1", "enter Hole Bomb", "frames 1");
        // One frame after the bomb the camera has left its rest position at (0, 10, -10), and 70
        // frames later it is back there.
        Assert.NotEqual(new Vector3(0, 10, -10), Find("MainCamera").transform.position);
        Run("frames 70");
        Assert.Equal((true, "CLEANED: 33.33%", "Best: 10", "10"), (Active("LoseUI"), Text("LoseCleared"), Text("LoseBest"), Text("LoseScore")));
        Assert.Equal((0f, "menu", new Vector3(0, 10, -10)), (PlayerPrefs.GetFloat("score"), Get<Animator>("Canvas").lastTrigger, Find("MainCamera").transform.position));
    }

    [Fact]
    public void G9_OnlyTheFirstBombCounts()
    {
        Start(3, 6, false, ("level", 1), ("fakeLevel2", 2));
        // A copy of the bomb stays in the level. After the revive it touches the hole but neither
        // reopens the revive window nor sets a loss.
        var second = Object.Instantiate(Find("Bomb"));
        Run("enter Hole Bomb", "frames 43", "click Revive ShowAndRevive");
        Assert.False(Admins.ads.lose);
        Engine.Contact("OnTriggerEnter", Find("Hole"), second);
        Run("frames 60");
        Assert.False(Active("ReviveWindow") || Admins.ads.lose);
    }

    [Fact]
    public void G10_ReviveWindowTimesOutOrRevives()
    {
        Start(3, 2, false, ("level", 6), ("fakeLevel2", 7));
        // 43 frames after the bomb, the revive window is open with its buy button and has played
        // its animation once.
        Run("enter Hole Bomb", "frames 43");
        Assert.Equal((true, true, 1), (Active("ReviveWindow"), Active("BuyRevive"), Get<Animation>("Revive").plays));
        // BuyRevive only logs an unpaid purchase. Watching the video then revives: 30 frames on,
        // the window is shut, no loss is set and Blast is gone, and 300 more frames bring no lose
        // screen.
        Run("click Revive BuyRevive");
        Assert.Contains("purchase com.lantavik.blocksbuster.revives unpaid", Log.ToString());
        Run("click Revive ShowAndRevive", "frames 30");
        Assert.Equal((false, false), (Active("ReviveWindow"), Admins.ads.lose));
        Assert.Throws<System.ArgumentException>(() => Find("Blast"));
        Run("frames 300");
        Assert.False(Active("LoseUI"));

        // With two premium revives saved, UseRevive shows the count, and using one leaves one
        // revive and no loss.
        Start(3, 2, false, ("level", 1), ("fakeLevel2", 2), ("premiumRevive", 2));
        Run("enter Hole Bomb", "frames 43");
        Assert.Equal((true, "2"), (Active("UseRevive"), Text("ReviveCount")));
        Run("click Revive UseRevivePremium");
        Assert.Equal((1, false), (PlayerPrefs.GetInt("premiumRevive"), Admins.ads.lose));

        Start(3, 2, false, ("level", 1), ("fakeLevel2", 2));
        // Left alone for 241 frames, the window closes and the lose screen shows; clicking Lose
        // gets there on the next frame.
        Run("enter Hole Bomb", "frames 43", "frames 241");
        Assert.Equal((false, true), (Active("ReviveWindow"), Active("LoseUI")));
        Start(3, 2, false, ("level", 1), ("fakeLevel2", 2));
        Run("enter Hole Bomb", "frames 43", "click Revive Lose", "frames 1");
        Assert.True(Active("LoseUI"));
    }

    [Fact]
    public void G11_RestartOptions()
    {
        Start(3, 0, false, ("level", 2), ("fakelevel", 3));
        // Restart reloads scene 3 with level still at 2, and RestartLose adds an interstitial.
        // RestartZero sets LevelBased.level to 0, fakelevel to 1 and v to 0.
        Run("click Admins Restart", "frames 1");
        Assert.Equal((3, 2), (SceneIndex, PlayerPrefs.GetInt("level")));
        Run("click Admins RestartLose", "frames 1");
        Assert.Contains("interstitial shown", Log.ToString());
        Run("click Admins RestartZero", "frames 1");
        Assert.Equal((0, 1, 0), (LevelBased.level, PlayerPrefs.GetInt("fakelevel"), PlayerPrefs.GetInt("v")));
    }

    [Fact]
    public void G11_ProgressKeysOfTheRestartMethods()
    {
        Start(3, 2, false, ("level", 4), ("fakelevel", 5), ("fakeLevel2", 5));
        // RestartNext adds one to level, fakelevel and fakeLevel2 (4, 5, 5 becomes 5, 6, 6), and
        // each RestartPrev takes one off, down to 3, 4, 4.
        Admins.ads.RestartNext();
        Assert.Equal((5, 6, 6), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("fakelevel"), PlayerPrefs.GetInt("fakeLevel2")));
        Admins.ads.RestartPrev();
        Admins.ads.RestartPrev();
        Assert.Equal((3, 4, 4), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("fakelevel"), PlayerPrefs.GetInt("fakeLevel2")));
        // From level 113, RestartNext wraps level to 0, while RestartNext2 moves on to 114 and
        // reloads scene 3 on the next frame.
        Start(3, 2, false, ("level", 113), ("fakeLevel2", 120));
        Admins.ads.RestartNext();
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
        Start(3, 2, false, ("level", 113), ("fakeLevel2", 120));
        Admins.ads.RestartNext2();
        Run("frames 1");
        Assert.Equal((114, 3), (PlayerPrefs.GetInt("level"), SceneIndex));
    }

    [Fact]
    public void G12_PowerSetsOffBombsAndBKeyBlasts()
    {
        Start(3, 2, false, ("level", 6), ("fakeLevel2", 7));
        // The Power piece entering the hole hides the bomb and drops the Letters loose from their
        // parent with a Rigidbody of their own.
        Run("enter Hole Power");
        Assert.False(Get<MeshRenderer>("Bomb").enabled);
        Assert.NotNull(Find("Letters").GetComponent<Rigidbody>());
        Assert.Null(Find("Letters").transform.parent);
        // Blast throws the coin at more than 12 units per second, and the bomb is gone 60 frames
        // later.
        Run("enter Blast Coin");
        Assert.True(Get<Rigidbody>("Coin").velocity.magnitude > 12);
        Run("frames 60");
        Assert.Throws<System.ArgumentException>(() => Find("Bomb"));
        Start(3, 2, false, ("level", 1), ("fakeLevel2", 2));
        // After the bomb is moved 2 units sideways, within 5 frames it weighs 50 and a BigSphere
        // has grown; the B key then blasts it away.
        Find("Bomb").transform.position += new Vector3(2, 0, 0);
        Run("frames 5");
        Assert.Equal((50f, true), (Get<Rigidbody>("Bomb").mass, Find("BigSphere(Clone)").transform.localScale.x > 0));
        Run("key B", "frames 60");
        Assert.Throws<System.ArgumentException>(() => Find("Bomb"));
    }

    [Fact]
    public void G13_DetonatorLoopsAndPausesInside()
    {
        Start(3, 2, false, ("level", 6), ("fakeLevel2", 7));
        // After 300 frames the Power piece is past x 1 and moves at a speed of at most 1; the
        // extra 0.001 allows for float rounding.
        Run("frames 300");
        var power = Find("Power").transform;
        Assert.True(power.position.x > 1 && Get<Rigidbody>("Power").velocity.magnitude <= 1.001f);
        Run("frames 600");
        // 600 frames later it has gone on to a later waypoint or beyond z 4.5.
        Assert.True(Find("Points").GetComponent<DetonatorControl>().pointIndex > 1 || power.position.z > 4.5f);
        // Inside the Container the piece moves to layer 19, the detonator stops and the velocity
        // stays the same for 30 frames; leaving restores layer 18 and the run.
        Run("enter Container Power");
        var velocity = Get<Rigidbody>("Power").velocity;
        Run("frames 30");
        Assert.Equal((19, false, velocity), (power.gameObject.layer, Admins.ads.detonatorRun, Get<Rigidbody>("Power").velocity));
        Run("exit Container Power");
        Assert.Equal((18, true), (power.gameObject.layer, Admins.ads.detonatorRun));
    }

    [Fact]
    public void G14_FloorTurnsAndPingPongs()
    {
        Start(3, 2, false, ("level", 4), ("fakeLevel2", 5));
        // Level 4 turns the floor 12 degrees in 10 frames, which is 1.2 degrees a frame, or 72
        // degrees a second at the fixed 1/60 step.
        Run("frames 10");
        Assert.Equal(12f, Find("Floor").transform.eulerAngles.y, 3);
        Start(3, 2, false, ("level", 5), ("fakeLevel2", 6));
        // On level 5 the floor's x follows PingPong(Time.time, 2), going back and forth between 0
        // and 2.
        Run("frames 150");
        Assert.InRange(Find("Floor").transform.position.x, 0f, 2f);
        Assert.Equal(Mathf.PingPong(Time.time, 2), Find("Floor").transform.position.x, 3);
    }

    [Fact]
    public void G15_HeaderShowsLevelsWorldsAndProgress()
    {
        // LevelCurrent shows fakelevel (4) and LevelNext one more; with world at 1, World1 reads
        // open and World2 is current.
        Start(3, 2, false, ("level", 3), ("fakeLevel2", 4), ("fakelevel", 4), ("world", 1));
        Assert.Equal(("4", "5", "open", "currentMirok"), (Text("LevelCurrent"), Text("LevelNext"), Get<Image>("World1").sprite.name, Get<Image>("World2").sprite.name));
        Run("exit Hole Cube1", "frames 120");
        Assert.InRange(Get<Image>("ProgressBar").fillAmount, 0.3f, 0.34f);
    }

    [Fact]
    public void G16_SoundAndVibrationToggles()
    {
        Start();
        // Both toggles save 0 and switch their flags off. A restart with R keeps them off, and
        // swallowing makes no haptic call until vibration is turned on again.
        Run("click Settings SoundChange", "click Settings VibroChange");
        Assert.Equal(("soundOff", "vibroOff", 0, false), (Get<Image>("SoundButton").sprite.name, Get<Image>("VibroButton").sprite.name, PlayerPrefs.GetInt("vibro"), Admins.ads.vibro));
        Run("key R", "frames 1", "exit Hole Cube1");
        Assert.Equal((false, false), (Admins.ads.sound, Admins.ads.vibro));
        Assert.DoesNotContain("TapticManager", Log.ToString());
        Run("click Settings VibroChange", "key R", "frames 1", "exit Hole Cube1");
        Assert.Contains("TapticManager: impact Light", Log.ToString());
    }

    [Fact]
    public void G17_SkinShopSpendsOrRefusesCrystals()
    {
        Start(1);
        // With 500 crystals, a skin at 600 is refused and its buy button stays; at 200 the
        // purchase leaves 300, selects skin 1 and places it in SkinSpot.
        Run("click Shop SkinPrice 600", "click Shop BuySkin 1");
        Assert.Equal((500, true), (PlayerPrefs.GetInt("crystals"), Active("Buy1")));
        Run("click Shop SkinPrice 200", "click Shop BuySkin 1", "frames 1");
        Assert.Equal(("300", false, true, false), (Text("Crystals"), Active("Buy1"), Active("Selected1"), Active("Selected0")));
        Assert.Equal("Skin1(Clone)", Find("SkinSpot").transform.GetChild(0).name);
        Run("click Shop SetSkin 0", "frames 1", "click Shop PageOn");
        Assert.Equal(1, Find("SkinSpot2").transform.childCount);
        Assert.Equal((true, true, true), (Active("Selected0"), Active("Select1"), Active("SkinsPage")));
        Start(3);
        Assert.Equal(0, Find("SkinSpot").transform.childCount);
    }

    [Fact]
    public void G18_AdsAndPurchasesAnswerUnpaid()
    {
        Start(3, 0);
        // Each ad and purchase call only prints a line; the unpaid no-ads purchase leaves premium
        // at 0 and the BUYNOADS button showing.
        Run("click AdsManager ShowInterstitial", "click AdsManager ShowForcedInterstitial", "click AdsManager RestorePurchases", "click AdsManager BuyNoAds", "click AdsManager ShowGDPR");
        var log = Log.ToString();
        foreach (var line in new[] { "banner shown", "interstitial shown", "forced interstitial shown", "nothing to restore", "noads unpaid", "GDPR settings shown" }) Assert.Contains(line, log);
        Assert.Equal((0, true, false), (PlayerPrefs.GetInt("VoodooSauce.Premium"), Active("BUYNOADS"), Get<Image>("SkinsOffer").enabled));
    }

    [Fact]
    public void G18_PaidPurchasesGivePremiumOrRevives()
    {
        Start();
        // purchasesPaid is static on VoodooSauce, so the test turns it off again at the end, which
        // keeps later purchases unpaid.
        VoodooSauce.purchasesPaid = true;
        // A paid no-ads purchase saves premium, hides BUYNOADS and makes the next banner a skip; a
        // paid revives purchase saves 9 premium revives.
        Run("click AdsManager BuyNoAds", "frames 2");
        Assert.Equal((1, false), (PlayerPrefs.GetInt("VoodooSauce.Premium"), Active("BUYNOADS")));
        Assert.Contains("banner skipped (premium)", Log.ToString());
        Run("click AdsManager BuyRevives");
        Assert.Equal(9, PlayerPrefs.GetInt("premiumRevive"));
        VoodooSauce.purchasesPaid = false;
    }

    [Fact]
    public void G19_RoomFollowsTheSavedRoomNumber()
    {
        // Room 12 switches on its own room object and gives the hole rim, floor and tube its
        // materials, along with its fog, particle and block colours.
        Start(3, 2, false, ("scene2", 12));
        Assert.Equal((true, false), (Active("Room12"), Active("Room0")));
        Assert.Equal(("Hole12", "Plane12", "Tube12"), (Get<MeshRenderer>("HoleRim").material.name, Get<MeshRenderer>("Floor").material.name, Get<MeshRenderer>("HoleTube").material.name));
        Assert.Equal((new Color(1, 0.5f, 0), new Color(0, 1, 0.5f)), (RenderSettings.fogColor, Get<ParticleSystem>("EndParticles").startColor));
        Assert.Equal(new Color(1, 0.2f, 0.2f), RoomS.inst.blocksMaterial[2].GetColor("_ColorMain"));
    }

    [Fact]
    public void G19_RoomChangesEveryNineLevels()
    {
        // The expected rooms fit nine levels to a room plus plusScene: level 9 gives 9 / 9 + 1 = 2
        // and level 18 gives 18 / 9 + 1 = 3, and after the reload the hole rim shows room 3's
        // material.
        Start(3, 2, false, ("level", 8), ("fakeLevel2", 18), ("plusScene", 1));
        Admins.ads.RestartNext();
        Assert.Equal((9, 2), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("scene2")));
        Start(3, 2, false, ("level", 17), ("fakeLevel2", 27), ("plusScene", 1));
        Run("frames 1");
        Admins.ads.RestartNext();
        Run("frames 2");
        Assert.Equal((3, "Hole3"), (PlayerPrefs.GetInt("scene2"), Get<MeshRenderer>("HoleRim").material.name));
    }

    [Fact]
    public void G21_MarketingEditorDrivesCameraHoleAndColours()
    {
        Start();
        // Opening the editor shows its first bar and sets lose. The camera slider at 2 lifts the
        // camera to 12, and the hole slider at 0.5 scales the hole to 1.5.
        Run("click MarketingEditor CMEditor true");
        Assert.True(Active("EditorBar0") && Admins.ads.lose);
        Get<Slider>("CamSlider1").value = 2;
        Get<Slider>("HoleSlider").value = 0.5f;
        Run("frames 1");
        Assert.Equal((12f, 1.5f), (Find("MainCamera").transform.position.y, Find("Hole").transform.localScale.x));
        // Reads the private listeners list of the picker's UnityEvent by reflection, to check that
        // exactly one listener is attached.
        var listeners = typeof(UnityEngine.Events.UnityEvent<Color>).GetField("listeners", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.Single((System.Collections.ICollection)listeners.GetValue(Get<ColorPicker>("Picker").onValueChanged));
        // Bar 3 with slot 12 opens the picker and gives the floor the Toon material; a colour
        // picked there reaches the fog colour on the next frame.
        Run("click MarketingEditor Bar 3", "click MarketingEditor OpenPicker 12");
        Assert.Equal((true, true, "Toon"), (Active("Picker"), Active("EditorBar3"), Get<MeshRenderer>("Floor").material.name));
        Get<ColorPicker>("Picker").CurrentColor = new Color(0.1f, 0.2f, 0.3f);
        Run("frames 1");
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f), RenderSettings.fogColor);
        // CameraDefault puts the camera back at 10, and OffSettings closes the picker and clears
        // lose.
        Run("click MarketingEditor CameraDefault", "click MarketingEditor OffSettings", "frames 1");
        Assert.Equal((10f, false, false), (Find("MainCamera").transform.position.y, Active("Picker"), Admins.ads.lose));
        // The Next buttons step the saved room and level from 0 to 1, and the Prev buttons step
        // them back to 0.
        Run("click MarketingEditor NextRoom", "frames 1", "click MarketingEditor NextLevel", "frames 1");
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("scene2"), PlayerPrefs.GetInt("level")));
        Run("click MarketingEditor PrevRoom", "frames 1", "click MarketingEditor PrevLevel", "frames 1");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("scene2"), PlayerPrefs.GetInt("level")));
    }

    [Fact]
    public void G23_FpsMeterLabel()
    {
        Start();
        Run("frames 100");
        Assert.Equal("16.7 ms (60 fps)", GUI.labels[Find("FPSMeter")]);
    }

    [Fact]
    public void G24_DebugKeys()
    {
        Start();
        // Pressed in the same frame, these keys play one sound and add one crystal. They also set
        // fakelevel to 120 and level to 110, and log the world and counters.
        Run("key P", "key L", "key M", "key I", "key H");
        Assert.Equal((1, 1, 120, 110), (Get<AudioSource>("Admins").plays, int.Parse(Text("Crystals")) - 500, PlayerPrefs.GetInt("fakelevel"), PlayerPrefs.GetInt("level")));
        Assert.Contains("WORLD: 0 fakeLevel: 1 level 0", Log.ToString());
        // R reloads the level, which now loads the Bonus prefab; Space then adds one to level and
        // fakelevel, giving 111 and 121.
        Run("key R", "frames 1");
        Assert.NotNull(Find("Bonus(Clone)"));
        Run("key Space", "frames 1");
        Assert.Equal((111, 121), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("fakelevel")));
        // A deletes the saved level, and a win from there followed by Reload gives the Move
        // prefab.
        Run("key A");
        Assert.False(PlayerPrefs.HasKey("level"));
        SwallowAll();
        Run("frames 61");
        Assert.True(Active("NextUI"));
        Run("click NextButton Reload", "frames 2");
        Assert.NotNull(Find("Move(Clone)"));
        // R now reloads scene 3, and C returns to scene 0.
        Run("key R", "frames 1");
        Assert.Equal(3, SceneIndex);
        Run("key C", "frames 1");
        Assert.Equal(0, SceneIndex);
    }

    [Fact]
    public void G26_PieceBehaviours()
    {
        Start(3, 5);
        // A piece inside the closed container grows back to almost full size within 60 frames.
        Run("enter Container Change", "frames 60");
        Assert.InRange(Find("Cube1").transform.localScale.x, 0.99f, 1f);
        Start(3, 5, false, ("level", 1), ("fakeLevel2", 2));
        Run("enter Container Change");
        // A bomb in the BombCatcher tags the cube Destoyed on layer 27, then fades its colour or
        // shrinks it, and the level is lost 70 frames later.
        Run("enter BombCatcher Bomb", "frames 61");
        Assert.Equal(("Destoyed", 27), (Find("Cube1").tag, Find("Cube1").layer));
        Run("frames 30");
        Assert.True(Get<MeshRenderer>("Cube1").material.GetColor("_MidColor").g < 0.9f || Find("Cube1").transform.localScale.x < 0.9f);
        Run("frames 40");
        Assert.True(Active("LoseUI"));
        Start();
        Run("exit Hole Cube1", "frames 1");
        Assert.NotNull(Find("PlusScore(Clone)"));
        Run("click PlusText DestroyParent", "frames 1");
        Assert.Throws<System.ArgumentException>(() => Find("PlusScore(Clone)"));
        Start(0);
        // In scene 0 the Sensor hides itself when it collides with Ground.
        Run("collide Sensor Ground");
        Assert.False(Active("Sensor"));
    }
}
