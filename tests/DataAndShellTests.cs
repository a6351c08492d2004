/*
 * Checks saved user and level data, the back key, scene changes between the menus, the level list
 * pages and locks, and the free-mode star lock. Tests often change the data returned by
 * Main.Sington() directly and then restart a scene with Example.Start, so the scene reads the
 * changed values. Results are read from Screen, Log or Application.loadedLevelName.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class DataAndShellTests : SceneTest
{
    /// <summary>
    /// Fetched again on every use, so after a restart M gives whatever Main.Sington returns at that
    /// point.
    /// </summary>
    static Main M => Main.Sington();

    // The screen as one line, so that a run of objects reads in order.
    string Flat => Regex.Replace(Screen, @"\s+", " ");

    [Fact]
    public void ChangedDataIsReadBackAfterARestart()
    {
        Start("Cover");
        M.GetUserData().money = 1234;
        M.GetUserData().nowCar = "Truck3";
        M.GetNowLevelData(3).nowStars = 2;
        // After the restart, the money, the car and the stars set above must be read back. Level 7
        // must have no data at all.
        Example.Start("Cover");
        Assert.Equal(1234, M.GetUserData().money);
        Assert.Equal(2, M.GetUserCarIndex());
        Assert.Equal(2, M.GetNowLevelData(3).nowStars);
        Assert.Null(M.GetNowLevelData(7));
    }

    [Theory]
    [InlineData("Cover", 1)]
    [InlineData("ingame", 0)]
    public void BackKeyOpensOneExitPanelOnlyInMenus(string scene, int opened)
    {
        Start(scene);
        // The interstitial count is taken before the presses, so the final check counts only ads
        // caused by Escape: one in Cover, none in ingame. Two presses must still leave at most one
        // ExitGame panel.
        int ads = Regex.Matches(Log, "Interstitial shown").Count;
        Do("key Escape", "key Escape");
        Assert.Equal(opened, Regex.Matches(Screen, "(?m)^ExitGame$").Count);
        Assert.Equal(ads + opened, Regex.Matches(Log, "Interstitial shown").Count);
    }

    [Fact]
    public void HelpGoesBackToCoverAfterItsDelayAndLoadingPassesToItsTarget()
    {
        Start("Cover");
        Do("click HelpButton");
        Assert.Contains("HelpText", Screen);
        // The return to Cover must happen between 1.9 and 2.1 seconds after HelpBack is clicked.
        Do("click HelpBack", "wait 1.9");
        Assert.Contains("HelpText", Screen);
        Do("wait 0.2");
        Assert.DoesNotContain("HelpText", Screen);
        // Clearing lastSceneName first proves that clicking NormalMode is what sets it to "Cover".
        ChangeScene.lastSceneName = "";
        Do("click NormalMode");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("Cover", ChangeScene.lastSceneName);
        Do("wait 0.6");
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void LevelListOpensOnTheCurrentPageAndPlaysOnlyUnlockedLevels()
    {
        Start("Cover");
        // Level 4 is made current, unlocked and given 2 stars before LevelSelect restarts. The
        // list must then show Page2, two LightStar sprites and one DarkStar for Level4, and a lock
        // on Level5.
        M.GetUserData().nowlevel = 4;
        M.GetNowLevelData(4).isunlcok = true;
        M.GetNowLevelData(4).nowStars = 2;
        Example.Start("LevelSelect");
        Do("wait 0.2");
        Assert.Contains("Page2 Level4 LevelNumber text=\"4\" LevelNumberShadow text=\"4\" LevelStars Star1 sprite=LightStar"
            + " Star2 sprite=LightStar Star3 sprite=DarkStar Level5 LevelNumber text=\"5\" LevelNumberShadow text=\"5\" LevelLock", Flat);
        Assert.Contains("point0 sprite=PointOff point1 sprite=PointOn Back", Flat);
        // After the Creat click, the page points must be unchanged, with point0 off and point1 on.
        Do("click PagePoints Creat", "wait 0.1");
        Assert.Contains("point0 sprite=PointOff point1 sprite=PointOn Back", Flat);
        // A drag from x=100 to x=300 must bring Page1 into view.
        Do("press LevelPages 100 0", "release LevelPages 300 0");
        Assert.Contains("Page1 Level1", Flat);
        Do("press LevelPages 300 0", "release LevelPages 100 0", "press LevelPages 300 0", "release LevelPages 100 0");
        Assert.Contains("Page2 Level4", Flat);
        // Clicking locked Level5 only plays the click sound, and the scene stays LevelSelect.
        Do("click Level5", "wait 1");
        Assert.Contains("Sound: Menu_Click01", Log);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        // Once SuccessUnlockLevel has run on Level5, the same click loads ingame and stores level
        // 5 as current and unlocked.
        Do("click Level5 SuccessUnlockLevel", "click Level5", "wait 1");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(5, M.GetUserData().nowlevel);
        Assert.True(M.GetNowLevelData(5).isunlcok);
        Example.Start("LevelSelect");
        Do("click Back", "wait 1");
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void LevelNumberComesFromTheKeyNotItsPlace()
    {
        Start("Cover");
        // The shipped data is copied with the key "level6" renamed to "level12" and loaded in its
        // place. The sixth button must then show 12, so its number comes from the key.
        string data = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "gde_data.json"));
        Host.RegisterResource("gde_level12", new TextAsset(data.Replace("\"level6\"", "\"level12\"")));
        GDEDataManager.Init("gde_level12");
        Host.LoadScene("LevelSelect");
        Host.Frame();
        Do("press LevelPages 300 0", "release LevelPages 100 0");
        Assert.Contains("Level6 LevelNumber text=\"12\"", Flat);
    }

    /// <summary>
    /// Levels 1 and 2 hold 3 stars each. With 2 stars on level 3 the total is 8, one short of 9, so
    /// the lock shows. With 3 stars the total is exactly 9, so the tip shows instead of the lock,
    /// unless free mode was switched on and off beforehand.
    /// </summary>
    [Theory]
    [InlineData(2, false, "FreeModeStarsNeeded text=\"9\" FreeModeStarsNow text=\"8\" FreeModeLockIcon LevelPanelBack")]
    [InlineData(3, false, "FreeModeStarsNeeded text=\"\" FreeModeStarsNow text=\"\" FreeModeTip LevelPanelBack")]
    [InlineData(3, true, "FreeModeStarsNeeded text=\"\" FreeModeStarsNow text=\"\" LevelPanelBack")]
    public void FreeModeLockOpensAtExactlyTheNeededStars(int thirdLevelStars, bool played, string shown)
    {
        Start("Garage");
        M.GetNowLevelData(1).nowStars = M.GetNowLevelData(2).nowStars = 3;
        M.GetNowLevelData(3).nowStars = thirdLevelStars;
        if (played)
        {
            ModeInfo.GetSington().SetFreeMode(true);
            ModeInfo.GetSington().SetFreeMode(false);
        }
        Do("click LevelPanelControl Show");
        Assert.Contains(shown, Flat);
    }
}
