// The rules and branches the mission jobs rest on: each level's parameters, the unlocking branches,
// the timer's format, locked levels, and what early levels never do.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Gathers one string per tagged object, sorts the strings and joins them with commas. The sort
    /// compares strings, so slot "10" lands before "3".
    /// </summary>
    static string Active(string tag, System.Func<GameObject, string> what)
    {
        List<string> found = new List<string>();
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag)) found.Add(what(go));
        found.Sort();
        return string.Join(",", found);
    }

    /// <summary>
    /// Columns: mode, level, enemy ship slots, active bases, level time in seconds, and whether the
    /// level is the tutorial. A time of 0 means no countdown, as LevelOneNeverTimesOut checks.
    /// </summary>
    [Theory]
    [InlineData(1, 0, "", "Base1,Base2,Base3", 0, false)]
    [InlineData(1, 1, "", "Base1,Base2,Base3", 0, true)]
    [InlineData(2, 1, "", "Base1", 0, false)]
    [InlineData(1, 2, "1", "Base1", 120, false)]
    [InlineData(1, 3, "1,3", "Base1", 150, false)]
    [InlineData(1, 4, "1,2,3", "Base1,Base2", 210, false)]
    [InlineData(1, 5, "1,3", "Base1", 300, false)]
    [InlineData(1, 6, "1,2,3", "Base1", 360, false)]
    [InlineData(1, 7, "1,2,5", "Base1,Base2", 480, false)]
    [InlineData(1, 8, "1,2,4,5,6", "Base1,Base2", 900, false)]
    [InlineData(2, 9, "1,10,3,5,7,9", "Base1,Base2,Base3", 1200, false)]
    public void EachLevelHasItsShipsBasesAndTime(int mode, int level, string slots, string bases, float seconds, bool tutorial)
    {
        StartMission(mode, level);
        Assert.Equal(slots, Active("EnemyShip", go => go.GetComponent<Follow>().fixedPosition.ToString()));
        Assert.Equal(bases, Active("Base", go => go.name));
        Assert.Equal(seconds, LevelManager.levelTime);
        Assert.Equal(tutorial, Constants.IS_TUTORIAL);
        // The active enemy count must equal ships plus bases; for level 7, three ships and two
        // bases give 5.
        Assert.Equal(GameObject.FindGameObjectsWithTag("EnemyShip").Length + GameObject.FindGameObjectsWithTag("Base").Length,
            Find("Root").GetComponent<GamePlayManager>().activeEnemies);
    }

    /// <summary>
    /// Columns: mode, level played, saved episode and level, then the expected episode, level and
    /// popup. Finishing level 9 of mode 1 with episode 1 saved unlocks episode 2, resets the level
    /// to 1 and shows the popup. Mode 3 at episode 3 changes nothing, and a mode below the saved
    /// episode leaves the save alone.
    /// </summary>
    [Theory]
    [InlineData(1, 9, 1, 9, 2, 1, true)]
    [InlineData(2, 9, 2, 9, 3, 1, false)]
    [InlineData(3, 9, 3, 9, 3, 9, false)]
    [InlineData(1, 3, 2, 3, 2, 3, false)]
    [InlineData(1, 2, 1, 5, 1, 5, false)]
    [InlineData(1, 4, 1, 4, 1, 5, false)]
    public void MissionCompleteUnlocksTheNextLevelOrEpisode(int mode, int level, int savedEp, int savedLevel, int ep, int unlocked, bool popup)
    {
        PlayerPrefManager.SetMaxEP(savedEp);
        PlayerPrefManager.SetLevelNumber(savedLevel);
        StartMission(mode, level);
        Find("Root").GetComponent<GamePlayManager>().unlockNextLevel();
        Assert.Equal(ep, PlayerPrefManager.GetMaxEP());
        Assert.Equal(unlocked, PlayerPrefManager.GetLevelNumber());
        Assert.Equal(popup, (bool)Find("EpisodeUnlock(Clone)"));
    }

    /// <summary>
    /// Seconds are truncated, not rounded: 65.5 shows "01:05" and 9.9 shows "00:09".
    /// </summary>
    [Theory]
    [InlineData(65.5f, "01:05")]
    [InlineData(600f, "10:00")]
    [InlineData(9.9f, "00:09")]
    public void TimerShowsMinutesAndSeconds(float seconds, string text)
    {
        StartMission(1, 2);
        Wait(3.6f);
        GamePlayManager manager = Find("Root").GetComponent<GamePlayManager>();
        // levelTime is a private instance field, so it is set by reflection and shown on the next
        // frame.
        typeof(GamePlayManager).GetField("levelTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, seconds);
        Engine.Frame();
        Assert.Equal(text, Find("timerLbl").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ModesBelowTheReachedEpisodeHaveEveryLevelOpen()
    {
        PlayerPrefManager.SetMaxEP(2);
        StartMenu();
        Click("playBtn");
        Click("mediumBtn");
        Engine.Frame();
        // With episode 2 saved, the medium list shows level 9 unlocked, and that level can be
        // started.
        Assert.False(Find("lock_9"));
        Click("levelBtn_9");
        Assert.Equal(9, Constants.CURRENT_LEVEL);
    }

    [Fact]
    public void NextAfterTheLastLevelReturnsToTheModeMenu()
    {
        StartMission(1, Constants.GAME_MAX_LEVEL);
        Open("Menus/MissionCompleteMenu");
        Click("nextBtn");
        Engine.Frame();
        // Next on the last level keeps the level where it is and opens the mode menu.
        Assert.Equal(Constants.GAME_MAX_LEVEL, Constants.CURRENT_LEVEL);
        Assert.True(Find("MissionModeSelectionMenu(Clone)"));
    }

    [Fact]
    public void LevelOneNeverTimesOut()
    {
        PlayerPrefManager.SetMaxEP(2);
        StartMission(2, 1);
        // Level 1 has 0 seconds of time, so seven seconds pass with no failure and the time scale
        // stays at 1.
        Wait(7);
        Assert.DoesNotContain("sound: mission_fail", Printed);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EnemyShipsUpToLevelFourNeitherTurnNorFire()
    {
        StartMission(1, 4);
        GameObject enemy = GameObject.FindWithTag("EnemyShip");
        Ship.transform.position = enemy.transform.position + new Vector3(0, 0, 30);
        // After twelve seconds at 30 units from a level 4 enemy there is no damage and no turn.
        Wait(12);
        Assert.Equal(100, Ship.GetComponent<MoveShip>().Health);
        Assert.Equal(Quaternion.identity, enemy.transform.rotation);
    }
}
