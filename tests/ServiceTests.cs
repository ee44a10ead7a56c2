// Jobs 25 to 27: sound, ad breaks and the progress kept in PlayerPrefs.
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void MusicSettingMutesTheSoundManager_AndAStoppedClipLoopsAgain()
    {
        // With music turned off the music source is muted but keeps playing on loop.
        PlayerPrefManager.SetMusicEnabled(false);
        StartMenu();
        Wait(0.2f);
        Assert.True(Music.mute);
        Assert.True(Music.isPlaying);
        Assert.True(Music.loop);
        // A paused clip is playing again after one frame.
        Music.Pause();
        Engine.Frame();
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void AdBreakCoversTheAdWithOverlaysAndRestoresTheTimeScale()
    {
        StartMenu();
        LoadMaster ads = LoadMaster.instance;
        // The time scale is set to 0 before the ad break, and the break must leave it at 0.
        Time.timeScale = 0;
        ads.StartCoroutine(ads.ShowAdvertisement());
        Assert.True(ads.loadingScreen.activeSelf);
        // At 1.6 seconds the black screen is up and the ad is loaded; by 3.2 seconds both overlays
        // are down.
        Wait(1.6f);
        Assert.True(ads.blackScreen.activeSelf);
        Assert.Contains("ads: load ad", Printed);
        Wait(1.6f);
        Assert.False(ads.loadingScreen.activeSelf);
        Assert.False(ads.blackScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AdBreakAtTheStartLeavesTheOverlaysUp_AndDisableAdsSkipsTheAd()
    {
        // With the DisableAds key set to 1 the ad load is skipped, yet the start break still
        // leaves both overlays up after four seconds.
        PlayerPrefs.SetInt("DisableAds", 1);
        StartMenu();
        LoadMaster ads = LoadMaster.instance;
        ads.StartCoroutine(ads.ShowAdvertisementStart());
        Wait(4);
        Assert.True(ads.loadingScreen.activeSelf);
        Assert.True(ads.blackScreen.activeSelf);
        Assert.DoesNotContain("ads: load ad", Printed);
    }

    [Fact]
    public void ProgressIsKeptAcrossAReloadOfThePrefsFile()
    {
        // Unlocking from level 1 gives level 2. UnlockNextEP then moves to episode 2 and resets
        // the level to 1, which is why level 1 is read back.
        Constants.CURRENT_LEVEL = 1;
        PlayerPrefManager.UnlockNextLevel();
        PlayerPrefManager.SetMedal(1, 1, 2);
        PlayerPrefManager.UserHasRatedApplication();
        PlayerPrefManager.ReportLevelCompleted();
        PlayerPrefManager.ReportLevelCompleted();
        PlayerPrefManager.SetSoundEnabled(false);
        PlayerPrefManager.UnlockNextEP();

        // The values below are read back after the reset, so each must come from what was saved.
        Engine.Reset();
        Assert.Equal(1, PlayerPrefManager.GetLevelNumber());
        Assert.Equal(2, PlayerPrefManager.GetMaxEP());
        Assert.Equal(2, PlayerPrefManager.GetMedal(1, 1));
        Assert.True(PlayerPrefManager.HasUserRatedApplication());
        Assert.Equal(2, PlayerPrefManager.NumberOfLevelCompletedSoFar());
        Assert.False(PlayerPrefManager.IsSoundEnabled());
        // Only sound was turned off, so music keeps its enabled default.
        Assert.True(PlayerPrefManager.IsMusicEnabled());
    }

    [Fact]
    public void LevelsUnlockOnlyFromTheHighestAndNeverPastTheLast_MedalsOnlyRise()
    {
        Constants.CURRENT_LEVEL = 1;
        PlayerPrefManager.UnlockNextLevel();
        // The second unlock still starts from level 1, which is no longer the highest, so it adds
        // nothing.
        PlayerPrefManager.UnlockNextLevel();
        Assert.Equal(2, PlayerPrefManager.GetLevelNumber());
        // Setting a lower number does not lower the saved level.
        PlayerPrefManager.SetLevelNumber(0);
        Assert.Equal(2, PlayerPrefManager.GetLevelNumber());
        PlayerPrefManager.SetLevelNumber(Constants.GAME_MAX_LEVEL);
        Constants.CURRENT_LEVEL = Constants.GAME_MAX_LEVEL;
        PlayerPrefManager.UnlockNextLevel();
        Assert.Equal(Constants.GAME_MAX_LEVEL, PlayerPrefManager.GetLevelNumber());

        PlayerPrefManager.SetMaxEP(Constants.GAME_MAX_EP);
        // At the top episode, UnlockNextEP neither raises the episode nor resets the level.
        PlayerPrefManager.UnlockNextEP();
        Assert.Equal(Constants.GAME_MAX_EP, PlayerPrefManager.GetMaxEP());
        Assert.Equal(Constants.GAME_MAX_LEVEL, PlayerPrefManager.GetLevelNumber());

        PlayerPrefManager.SetMedal(2, 3, 2);
        // A lower medal does not replace a higher one. A medal never set reads 0, and (3, 2) is a
        // different key from (2, 3).
        PlayerPrefManager.SetMedal(2, 3, 1);
        Assert.Equal(2, PlayerPrefManager.GetMedal(2, 3));
        Assert.Equal(0, PlayerPrefManager.GetMedal(3, 2));
    }
}
