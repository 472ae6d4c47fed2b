/*
 * Checks the BB2 game scene and the level map by playing them through Play's helpers. Start opens
 * a scene with saved key/value pairs. Run feeds it scripted frames, trigger contacts, clicks, keys
 * and mouse drags. The asserts then read objects, texts, saved values and camera positions. Many
 * results settle only over time, so the frame counts in each script are part of what is checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>Scene 2, the BB2 game, and scene 4, the map.</summary>
public class Bb2MapTests
{
    [Fact]
    public void B1_Bb2GamePlaysLevelsFromPrefabs()
    {
        // On this saved state the level shows the Unitaz hole instead of the standard one, and
        // within 30 frames its floor moves past x 0.4.
        Start(2, 3, false, ("level", 4), ("fakeLevel2", 5));
        Assert.Equal((true, false), (Active("Unitaz"), Active("StandardHole")));
        Run("frames 30");
        Assert.True(Find("Floor").transform.position.x > 0.4f);
        Start(2, 3);
        // Three cubes at 10 points each give the score of 30, and the coin adds the one crystal;
        // 61 frames give the win screen time to appear.
        Run("enter Hole Coin", "exit Hole Cube1", "exit Hole Cube2", "exit Hole Cube3", "frames 61");
        Assert.Equal((true, "30", "1"), (Active("NextUI"), Text("ScoreTxt"), Text("Crystals")));
        Run("click NextButton Reload", "frames 2");
        Assert.NotNull(Find("Bomb(Clone)"));
        Assert.NotNull(Find("Bomb").GetComponent<BB2.Pulse>());
        Run("exit Hole Cube1", "enter Hole Bomb", "frames 43");
        // One cube of three was swallowed before the bomb, so the cleared share reads 1/3 =
        // 33.33%.
        Assert.Equal((true, "CLEARED: 33.33%", "Best: 40"), (Active("LoseUI"), Text("LoseCleared"), Text("LoseBest")));
        Start(2, 3, false, ("level", 2), ("fakeLevel2", 6));
        Run("key A", "key Space", "frames 2");
        Assert.NotNull(Find("Rotate(Clone)"));
    }

    [Fact]
    public void B1_FeverStartsAfterThirtyFourPieces()
    {
        Start(2, 3);
        for (int i = 0; i < 34; i++) Run("enter Hole Coin");
        Assert.False(Active("Fever"));
        // Thirty-four coins leave fever off and the thirty-fifth starts it, scaling the magnet
        // from 1.3 to 1.9; within 320 frames it shrinks back.
        Run("enter Hole Coin");
        Assert.Equal((true, 1.9f), (Active("Fever"), Find("Magnet").transform.localScale.x));
        Run("frames 320");
        Assert.Equal(1.3f, Find("Magnet").transform.localScale.x);
    }

    [Fact]
    public void B1_WinIsBlockedByALoss()
    {
        Start(2, 3, false, ("level", 1), ("fakeLevel2", 2));
        // A bomb that goes off before the cubes are swallowed beats the later clear, so the lose
        // screen shows and the win screen does not.
        Run("enter Hole Bomb", "frames 43", "exit Hole Cube1", "exit Hole Cube2", "exit Hole Cube3", "frames 61");
        Assert.Equal((false, true), (Active("NextUI"), Active("LoseUI")));
        Start(2, 3, false, ("level", 1), ("fakeLevel2", 2));
        // Here the clear comes 30 frames ahead of the bomb, so the win stands and its 30 points
        // are saved as score.
        Run("exit Hole Cube1", "exit Hole Cube2", "exit Hole Cube3", "frames 30", "enter Hole Bomb", "frames 61");
        Assert.Equal((true, 30f), (Active("NextUI"), PlayerPrefs.GetFloat("score")));
    }

    [Fact]
    public void B2_Bb2HeaderSettingsAndShop()
    {
        Start(2, 3, false, ("fakelevel", 1), ("level", 0), ("world", 2));
        Assert.Equal(("1", "2", "currentMirok"), (Text("LevelCurrent"), Text("LevelNext"), Get<Image>("World3").sprite.name));
        Run("exit Hole Cube1", "frames 120");
        // One cube of three fills the bar to about 0.333, and 120 frames give it time to get
        // there.
        Assert.InRange(Get<Image>("ProgressBar").fillAmount, 0.3f, 0.34f);
        Run("click Settings SoundChange");
        Assert.Equal(("soundOff", 0, false), (Get<Image>("SoundButton").sprite.name, PlayerPrefs.GetInt("sound"), Admins.ads.sound));
        PlayerPrefs.SetInt("crystals", 100);
        // With 100 crystals, a skin priced 150 is refused and its buy button stays; at price 60
        // the purchase goes through and leaves 40.
        Run("click BB2Shop SkinPrice 150", "click BB2Shop BuySkin 2");
        Assert.True(Active("BB2Buy2"));
        Run("click BB2Shop SkinPrice 60", "click BB2Shop BuySkin 2", "frames 1");
        Assert.Equal(("40", false, true), (Text("Crystals"), Active("BB2Buy2"), Active("BB2Selected2")));
        Assert.Equal("BB2Skin2(Clone)", Find("BB2SkinSpot").transform.GetChild(0).name);
        Run("frames 100");
        // Time.deltaTime is fixed at 1/60 s, so the meter reads 16.7 ms and 60 fps.
        Assert.Equal("16.7 ms (60 fps)", GUI.labels[Find("FPSMeter")]);
    }

    [Fact]
    public void G20_MapMarksTilesAndPlacesTheCamera()
    {
        Start(4, 0, false, ("scene", 1), ("fakeLevel2", 10), ("scene2", 2));
        // The map labels count up from fakeLevel2: Label0 shows 10 and Label8 shows 18.
        Assert.Equal(("10", "18", 0), (Get<TMPro.TextMeshPro>("Label0").text, Get<TMPro.TextMeshPro>("Label8").text, Object.FindObjectOfType<LevelsText>().index));
        Assert.True(Active("Room2"));
        Assert.Equal(("TileCurrent", "TileNext"), (Tile(0), Tile(1)));
        Assert.Equal("Tile0", Find("Marker").transform.parent.name);
        Run("frames 60");
        Assert.Equal(-20f, Find("MainCamera").transform.position.z, 1);
        // Four levels further on (14 against 10), tiles 0 to 3 read as passed and tile 4 is
        // current, and the camera settles at -10 instead of -20.
        Start(4, 0, false, ("scene", 1), ("fakeLevel2", 14), ("scene2", 2));
        Assert.Equal(("TilePassed", "TilePassed", "TileCurrent", "TileNext"), (Tile(0), Tile(3), Tile(4), Tile(5)));
        Run("frames 60");
        Assert.Equal(-10f, Find("MainCamera").transform.position.z, 1);
        string Tile(int i) => Find("Room2").GetComponent<RoomInfo>().mrCollider[i].material.name;
    }

    [Fact]
    public void G20_DragMovesTheMapCameraWithinItsClamp()
    {
        Start(4, 0, false, ("fakeLevel2", 2));
        // A drag from near the bottom of the screen to near the top, held for 120 frames, leaves
        // the camera at -22.
        Run("mouse 540 100", "press", "frames 1", "mouse 540 1900", "frames 120", "release");
        Assert.Equal(-22f, Find("MainCamera").transform.position.z, 1);
        // Two drags the other way, from top to bottom, carry the camera to the opposite end at -2.
        Run("mouse 540 1900", "press", "frames 1", "mouse 540 10", "frames 1", "release", "mouse 540 1900", "press", "frames 1", "mouse 540 10", "frames 120", "release");
        Assert.Equal(-2f, Find("MainCamera").transform.position.z, 1);
    }
}
