/*
 * xUnit tests that start scenes through Play, click host objects by command line and check the
 * saved version, cohort, active scene, localized strings and generated objects. Parallel runs are
 * disabled because Play keeps static state and every test rewrites saved keys.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using static Play;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void G1_VariantButtonsSaveVersionSetCohortAndLoadScene()
    {
        // Each tuple pairs a button with the saved v, cohort and scene it should produce; Start(0,
        // 9) seeds v as 9 so the assertion only passes if the button wrote it.
        foreach (var (button, v, cohort, scene) in new[] { ("BB1", 0, "Default", 3), ("BB1Camera", 4, "bb1ContrCamera", 3), ("BB1Closed", 5, null, 3), ("BB1Big", 6, null, 3) })
        {
            Start(0, 9);
            Run("click ABTestManager " + button, "frames 1");
            Assert.Equal((v, cohort, scene), (PlayerPrefs.GetInt("v"), VoodooSauce.GetPlayerCohort(), SceneIndex));
        }
        Start(0);
        // Start(0) keeps the default v of 2, and the LornetraGame click with argument true is
        // expected to land on scene 4.
        Run("click ABTestManager LornetraGame true", "frames 1");
        Assert.Equal(4, SceneIndex);
    }

    [Fact]
    public void G1_ActivateTestTakesOnlyKnownTestIndices()
    {
        Start(0, 3);
        // Indices 0 and 3 leave the scene at 0, while index 2 sets the camera cohort and loads
        // scene 2.
        Run("click ABTestManager ActivateTest 0", "click ABTestManager ActivateTest 3", "frames 1");
        Assert.Equal(0, SceneIndex);
        Run("click ABTestManager ActivateTest 2", "frames 1");
        Assert.Equal(("bb1ContrCamera", 2), (VoodooSauce.GetPlayerCohort(), SceneIndex));
    }

    [Fact]
    public void G1_ReleaseBuildRoutesByCohort()
    {
        Start(0, 9, true);
        Assert.Equal((2, 3), (PlayerPrefs.GetInt("v"), SceneIndex));
        // Setting the cohort before registering again and reloading scene 0 in release mode should
        // move the saved v from 2 to 4.
        VoodooSauce.SetPlayerCohort("bb1ContrCamera");
        Scenes.Register(true);
        UnityEngine.SceneManagement.SceneManager.LoadNow(0);
        Host.Frames(1);
        Assert.Equal((4, 3), (PlayerPrefs.GetInt("v"), SceneIndex));
    }

    [Fact]
    public void G22_LocalizationReadsTheSystemLanguageColumn()
    {
        Start();
        var english = LocalizationManager.instance;
        Assert.Equal("Level XXX", english.GetString("Level"));
        Assert.Equal("Best: 40", english.GetString("Best", "40"));
        Assert.Equal("CLEARED: 3/40", english.GetString("CLEARED", "3", "40"));
        Assert.Equal("String not found!", english.GetString("Missing", "1", "2"));
        // The culture is switched to ru-RU and restored in finally because it is process-wide and
        // later tests would otherwise inherit it.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            Start();
            Assert.Equal("Уровень 7", LocalizationManager.instance.GetString("Level", "7"));
            Assert.Equal(8, PlayerPrefs.GetInt("currentLanguage"));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void G25_GenerationCopiesSourceIntoSpheresAndReplacesBombs()
    {
        Start(0);
        Run("click Generator Generation", "frames 1");
        var parent = Find("PARENT").transform;
        Assert.Equal(4, parent.childCount);
        Assert.Equal(("Sphere", 22, "Sphere"), (parent.GetChild(0).tag, parent.GetChild(0).gameObject.layer, parent.GetChild(0).GetComponent<MeshFilter>().sharedMesh.name));
        Assert.NotNull(parent.GetChild(0).GetComponent<VH8_Sphere>());
        Assert.Equal("GeneratedBomb(Clone)", parent.GetChild(3).name);
        Assert.False(Active("Source"));
    }
}
