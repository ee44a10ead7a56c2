// Jobs 1 to 8 of the menus (MenuScene), through the host's scene and prefabs.
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// LoadLevel only records the scene name; the first frame swaps the scene at its end and the
    /// second lets the fresh scene's scripts run once before the test looks.
    /// </summary>
    static void Reload()
    {
        Application.LoadLevel("MenuScene");
        Engine.Frame();
        Engine.Frame();
    }

    [Fact]
    public void StartShowsTheMainMenuOrTheMenuThatGameStateNames()
    {
        // GAME_STATE still holds the value GameTest restored, so the plain main menu shows; "ads:
        // init" is what the scene printed as it started.
        StartMenu();
        Assert.True(Find("playBtn"));
        Assert.Contains("ads: init", Printed);

        // GAME_STATE is a static that survives the reload, so the menu scene opens straight into
        // the menu it names instead of the main menu.
        Constants.GAME_STATE = Constants.GAME_STATE_LEVELS;
        Reload();
        Assert.False(Find("playBtn"));
        Assert.True(Find("MissionSelectionMenu(Clone)"));

        Constants.GAME_STATE = Constants.GAME_STATE_MODES;
        Reload();
        Assert.False(Find("playBtn"));
        Assert.True(Find("MissionModeSelectionMenu(Clone)"));
    }

    [Fact]
    public void MainMenuButtonsOpenMenusAndThePageAndEscapeQuits()
    {
        StartMenu();
        // slotBtn is checked only by its name turning up in the printed output.
        Click("slotBtn");
        Assert.Contains("slotBtn", Printed);
        Click("fbBtn");
        Assert.Contains("url: https://www.facebook.com/ExampleStudio", Printed);
        Click("settingsBtn");
        Assert.True(Find("SettingsMenu(Clone)"));
        Click("playBtn");
        Assert.False(Find("MainMenu"));
        Assert.True(Find("MissionModeSelectionMenu(Clone)"));

        // Play left the mode menu open, so Reload brings back the main menu, where Escape sets
        // QuitRequested.
        Reload();
        Engine.Key(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SettingsShowSaveAndSwapTheMusicAndSoundStates()
    {
        // Saved before the scene starts, so the settings menu opens with music off; sound is never
        // set in the empty prefs file and reads as on.
        PlayerPrefManager.SetMusicEnabled(false);
        StartMenu();
        Click("settingsBtn");
        // Gives the new settings menu a frame to run before its sprite names are read.
        Engine.Frame();
        Assert.Equal("off-selected", Get<UISprite>("musicOffBtn").spriteName);
        Assert.Equal("on-selected", Get<UISprite>("soundOnBtn").spriteName);

        // Each switch saves the pref, mutes or unmutes the music source and swaps the selected and
        // unselected sprites of the pair.
        Click("musicOnBtn");
        Assert.True(PlayerPrefManager.IsMusicEnabled());
        Assert.False(Music.mute);
        Assert.Equal("on-selected", Get<UISprite>("musicOnBtn").spriteName);
        Assert.Equal("off-unselected", Get<UIImageButton>("musicOffBtn").normalSprite);

        Click("musicOffBtn");
        Assert.False(PlayerPrefManager.IsMusicEnabled());
        Assert.True(Music.mute);
        Assert.Equal("on-unselected", Get<UISprite>("musicOnBtn").spriteName);

        Click("soundOffBtn");
        Assert.False(PlayerPrefManager.IsSoundEnabled());
        Assert.Equal("off-selected", Get<UISprite>("soundOffBtn").spriteName);
        Assert.Equal("on-unselected", Get<UISprite>("soundOnBtn").spriteName);

        Click("closeBtn");
        Assert.False(Find("SettingsMenu(Clone)"));
        // Reopened to show that Escape closes it too; the frame in between lets the menu run
        // before the key arrives.
        Click("settingsBtn");
        Engine.Frame();
        Engine.Key(KeyCode.Escape);
        Assert.False(Find("SettingsMenu(Clone)"));
    }

    [Fact]
    public void EasyModePlaysTheFreeLevelInTheDayScene()
    {
        StartMenu();
        Click("playBtn");
        Click("easyBtn");
        // Easy sets mode 0 and level 0, the free level, and loads the day scene.
        Assert.Equal(Constants.DAY_SCENE_IDENTIFIER, Engine.SceneName);
        Assert.Equal(0, Constants.CURRENT_LEVEL);
        Assert.Equal(0, Constants.CURRENT_MODE_IDENTIFIER);
    }

    [Fact]
    public void ModeMenuGoesBackToTheMainMenuByHomeBackAndEscape()
    {
        StartMenu();
        // null stands for the Escape key, so one loop covers all three ways back, each pass
        // reopening the mode menu from the main menu.
        foreach (string back in new[] { "homeBtn", "backBtn", null })
        {
            Click("playBtn");
            // The frame lets the mode menu run once before Escape or a button is used.
            Engine.Frame();
            if (back == null) Engine.Key(KeyCode.Escape); else Click(back);
            Assert.False(Find("MissionModeSelectionMenu(Clone)"));
            Assert.True(Find("MainMenu(Clone)"));
        }
    }

    [Fact]
    public void HardModeOpensOnlyOnceEpisodeTwoIsUnlocked()
    {
        StartMenu();
        Click("playBtn");
        Engine.Frame();
        // With an empty prefs file only episode one is open, so lock_2 shows and hard leaves the
        // mode menu in place.
        Assert.True(Find("lock_2"));
        Click("hardBtn");
        Assert.True(Find("MissionModeSelectionMenu(Clone)"));

        // Raising the max episode to 2 clears lock_2 the next time the mode menu opens, while
        // lock_3 stays; hard then sets mode 2 and opens the mission menu.
        PlayerPrefManager.SetMaxEP(2);
        Click("backBtn");
        Click("playBtn");
        Engine.Frame();
        Assert.False(Find("lock_2"));
        Assert.True(Find("lock_3"));
        Click("hardBtn");
        Assert.Equal(2, Constants.CURRENT_MODE_IDENTIFIER);
        Assert.True(Find("MissionSelectionMenu(Clone)"));
    }

    [Fact]
    public void MissionMenuLoadsAnUnlockedLevelInTheModesScene()
    {
        // Level 3 as the highest unlocked: lock_3 is gone and lock_4 remains, a touch on level 4
        // stays in MenuScene and level 3 loads.
        PlayerPrefManager.SetLevelNumber(3);
        StartMenu();
        Click("playBtn");
        Click("mediumBtn");
        Engine.Frame();
        Assert.False(Find("lock_3"));
        Assert.True(Find("lock_4"));
        Click("levelBtn_4");
        Assert.Equal("MenuScene", Engine.SceneName);
        Click("levelBtn_3");
        Assert.Equal(Constants.DAY_SCENE_IDENTIFIER, Engine.SceneName);
        Assert.Equal(3, Constants.CURRENT_LEVEL);
    }

    [Fact]
    public void MissionOneIsLevelOneAndHardModePlaysInTheAfternoon()
    {
        // Hard needs episode 2; mission one maps to CURRENT_LEVEL 1, and mode 2 loads the
        // afternoon scene, the same choice StartMission makes.
        PlayerPrefManager.SetMaxEP(2);
        StartMenu();
        Click("playBtn");
        Click("hardBtn");
        Click("levelBtn_1");
        Assert.Equal(Constants.AFTERNOON_SCENE_IDENTIFIER, Engine.SceneName);
        Assert.Equal(1, Constants.CURRENT_LEVEL);
    }

    [Fact]
    public void MissionMenuGoesHomeOrBackToTheModeMenu()
    {
        StartMenu();
        Click("playBtn");
        Click("mediumBtn");
        Engine.Frame();
        // Escape on the mission menu steps back to the mode menu rather than home; backBtn does
        // the same and homeBtn goes to the main menu.
        Engine.Key(KeyCode.Escape);
        Assert.True(Find("MissionModeSelectionMenu(Clone)"));
        Click("mediumBtn");
        Click("backBtn");
        Assert.True(Find("MissionModeSelectionMenu(Clone)"));
        Click("mediumBtn");
        Click("homeBtn");
        Assert.True(Find("MainMenu(Clone)"));
        Assert.False(Find("MissionSelectionMenu(Clone)"));
    }

    [Fact]
    public void RateUsDialogCloses_AndRateRecordsTheRating()
    {
        StartMenu();
        // laterBtn closes the dialog without recording a rating, while rateBtn records it.
        Open("Menus/RateUsMenu");
        Click("laterBtn");
        Assert.False(Find("RateUsMenu(Clone)"));
        Assert.False(PlayerPrefManager.HasUserRatedApplication());
        Open("Menus/RateUsMenu");
        Click("rateBtn");
        Assert.False(Find("RateUsMenu(Clone)"));
        Assert.True(PlayerPrefManager.HasUserRatedApplication());
    }

    [Fact]
    public void ExitButtonDestroysTheDialogItRefersTo()
    {
        StartMenu();
        // exitBtn removes the dialog it sits in, so the clone is gone after the touch.
        Open("Menus/EpisodeUnlock");
        Click("exitBtn");
        Assert.False(Find("EpisodeUnlock(Clone)"));
    }

    [Fact]
    public void NewerMenusOpenTheirPrefabsAndReturn()
    {
        StartMenu();
        Object.Destroy(Find("MainMenu"));
        Open("Menus/MainSelectionMenu");
        Click("planesBtn");
        Assert.True(Find("PlaneSelectionMenu(Clone)"));
        Assert.False(Find("MainSelectionMenu(Clone)"));
        Open("Menus/MainSelectionMenu");
        // missionBtn opens the mode menu, and its nightSelectBtn returns to the selection menu,
        // whose settingsBtn then opens settings.
        Click("missionBtn");
        Click("nightSelectBtn");
        Assert.True(Find("MainSelectionMenu(Clone)"));
        Assert.False(Find("MissionModeSelectionMenu(Clone)"));
        Click("settingsBtn");
        Assert.True(Find("SettingsMenu(Clone)"));
        // A fresh selection menu is opened for backBtn, which closes it and leaves an object named
        // MainMenu to be found.
        Open("Menus/MainSelectionMenu");
        Click("backBtn");
        Assert.False(Find("MainSelectionMenu(Clone)"));
        Assert.True(Find("MainMenu"));
    }
}
