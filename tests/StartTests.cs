using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    static void Scenes(bool beta)
    {
        PlayerPrefs.DeleteAll();
        SceneManager.Register(0, "Start", () => new GameObject("ABTestManager").AddComponent<ABTestManager>().beta = beta);
        for (int i = 1; i <= 4; i++) SceneManager.Register(i, "Scene" + i, () => { });
        VoodooSauce.abTests = new[] { "Default", "bb1Controls", "bb1ContrCamera" };
        SceneManager.LoadNow(0);
        Engine.Frame();
    }

    static void Click(string method, params object[] args)
    {
        Engine.Send(Object.FindObjectOfType<ABTestManager>(), method, args);
        Engine.Frame();
    }

    [Fact]
    public void G1_VariantButtonsSaveVersionSetCohortAndLoadScene()
    {
        Scenes(true);
        Click("BB1");
        Assert.Equal((0, "Default", 1), (PlayerPrefs.GetInt("v"), VoodooSauce.GetPlayerCohort(), SceneManager.GetActiveScene().buildIndex));
        Scenes(true);
        Click("BB1Camera");
        Assert.Equal((4, "bb1ContrCamera", 3), (PlayerPrefs.GetInt("v"), VoodooSauce.GetPlayerCohort(), SceneManager.GetActiveScene().buildIndex));
        Scenes(true);
        Click("BB1Closed");
        Assert.Equal((5, 3), (PlayerPrefs.GetInt("v"), SceneManager.GetActiveScene().buildIndex));
        Scenes(true);
        Click("LornetraGame", true);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void G1_ActivateTestTakesOnlyKnownTestIndices()
    {
        Scenes(true);
        Click("ActivateTest", 0);
        Click("ActivateTest", 3);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        PlayerPrefs.SetInt("v", 3);
        Click("ActivateTest", 2);
        Assert.Equal(("bb1ContrCamera", 2), (VoodooSauce.GetPlayerCohort(), SceneManager.GetActiveScene().buildIndex));
    }

    [Fact]
    public void G1_ReleaseBuildRoutesByCohort()
    {
        VoodooSauce.SetPlayerCohort("bb1ContrCamera");
        Scenes(false);
        Assert.Equal((4, 3), (PlayerPrefs.GetInt("v"), SceneManager.GetActiveScene().buildIndex));
        VoodooSauce.SetPlayerCohort(null);
        Scenes(false);
        Assert.Equal((2, 3), (PlayerPrefs.GetInt("v"), SceneManager.GetActiveScene().buildIndex));
    }

    [Fact]
    public void G22_LocalizationReadsTheSystemLanguageColumn()
    {
        var english = new GameObject("Localization").AddComponent<LocalizationManager>();
        Assert.Equal(english, LocalizationManager.instance);
        Assert.Equal("Level XXX", english.GetString("Level"));
        Assert.Equal("Best: 40", english.GetString("Best", "40"));
        Assert.Equal("CLEARED: 3/40", english.GetString("CLEARED", "3", "40"));
        Assert.Equal("String not found!", english.GetString("Missing", "1", "2"));
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            var russian = new GameObject("Localization").AddComponent<LocalizationManager>();
            Assert.Equal("Уровень 7", russian.GetString("Level", "7"));
            Assert.Equal(8, PlayerPrefs.GetInt("currentLanguage"));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
