// Jobs 9 to 24 and 28 of a mission (day or afternoon scene), through the host's scenes and prefabs.
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Reads the text of the UILabel on the named object; the tests use it for the timer and
    /// targets labels.
    /// </summary>
    static string Label(string name) { return Get<UILabel>(name).text; }

    [Fact]
    public void MissionStartsWithShipHudsEnemiesBasesTimeAndRadar()
    {
        // Mode 1, level 2 has one enemy ship in slot 1, one base and 120 seconds on the clock, as
        // the level table in RuleTests lists.
        StartMission(1, 2);
        Assert.False(LoadMaster.instance.loadingScreen.activeSelf);
        Assert.True(Ship);
        Assert.True(Get<Camera>("CamBack").enabled);
        Assert.False(GamePlayManager.HUD_Fire.activeSelf);
        Assert.Equal(new Vector3(-117f, 0.54f, 108f), GameObject.FindWithTag("EnemyShip").GetComponent<Follow>().fixedPositionAxis);
        Assert.Single(GameObject.FindGameObjectsWithTag("Base"));
        Assert.True(Find("Root").GetComponent<Radar>().enabled);
        // Engine.Click reports whether the press landed. During the ready countdown the fire
        // switch takes no press, which is why later tests wait 3.6 seconds before using it.
        Assert.False(Engine.Click("fireSwitchOnBtn"));
        Wait(3.6f);
        Assert.False(Find("ReadyLbl"));
        // Read once ReadyLbl is gone: with a 120-second level the label already shows one second
        // less.
        Assert.Equal("01:59", Label("timerLbl"));
        Click("fireSwitchOnBtn");
        Assert.True(GamePlayManager.HUD_Fire.activeSelf);
    }

    [Fact]
    public void StickDrivesSpeedRudderAndHeading_AndTheHealthBarFollowsHealth()
    {
        StartMission(1, 2);
        MoveShip move = Ship.GetComponent<MoveShip>();
        // Two seconds of full stick on both axes must push speed, rudder and heading past these
        // floors and carry the ship below z = -1.
        Engine.Stick(1, 1);
        Wait(2);
        Assert.True(move.speed > 1.5f);
        Assert.True(move.rudder > 3);
        Assert.True(move.heading > 1);
        Assert.True(Ship.transform.position.z < -1);
        // Health is set directly so the next frame redraws the bar; at health 40 the bar's x scale
        // must be 66.
        move.Health = 40;
        Engine.Frame();
        Assert.Equal(66, Find("healthBox").transform.localScale.x);
    }

    [Fact]
    public void CameraButtonSweepsTheShipCameraRoundTheShip()
    {
        StartMission(1, 2);
        Wait(3);
        Vector3 before = Find("CamBack").transform.position;
        Click("cameraBtn");
        Wait(1);
        Vector3 after = Find("CamBack").transform.position;
        // A distance of 15√2, checked to whole units, matches a quarter turn on a circle of radius
        // 15, because that chord is r√2 long.
        Assert.Equal(15, Vector3.Distance(before, after) / Mathf.Sqrt(2), 0);
    }

    [Fact]
    public void FireModeSwapsHudsAndGunCameras_AndTheStickAimsTheGun()
    {
        StartMission(1, 2);
        // Waits out the ready countdown so the fire switch accepts the click.
        Wait(3.6f);
        Click("fireSwitchOnBtn");
        Assert.False(GamePlayManager.HUD_Ship.activeSelf);
        Assert.True(Get<Camera>("CamBullet").enabled);
        Engine.Stick(0, 1);
        Wait(3);
        // Three seconds of full stick must leave the gun at 89.
        Assert.Equal(89, Find("gun").GetComponent<MoveGuns>().gunMoved);
        Click("switchWeaponBtn");
        Assert.False(Get<Camera>("CamBullet").enabled);
        Assert.True(Get<Camera>("CamMissile").enabled);
        // In missile mode the crosshair sits at local (1, 0, 0).
        Assert.Equal(new Vector3(1, 0, 0), Find("Cross-air").transform.localPosition);
        Click("exitFireBtn");
        Assert.True(GamePlayManager.HUD_Ship.activeSelf);
        Assert.False(Get<Camera>("CamMissile").enabled);
    }

    [Fact]
    public void FireShootsTwoBulletsOrAMissileEveryOneAndAHalfSeconds()
    {
        StartMission(1, 2);
        Wait(3.6f);
        Click("fireSwitchOnBtn");
        Click("fireBtn");
        // In bullet mode one fire press spawns two bullets at once, together with a spark and the
        // gun sound.
        Assert.Equal(2, CountNamed("Bullet(Clone)"));
        Assert.True(Find("GunSpark(Clone)"));
        Assert.Contains("sound: gun", Printed);
        Wait(0.2f);
        // The spark is gone within 0.2 seconds.
        Assert.False(Find("GunSpark(Clone)"));
        Ship.transform.position = new Vector3(0, 0, 50);
        Wait(4);
        // Every bullet has been removed within four seconds of firing.
        Assert.Equal(0, CountNamed("Bullet(Clone)"));

        Click("switchWeaponBtn");
        Click("fireBtn");
        // The second press comes inside the cooldown, so it adds no missile.
        Click("fireBtn");
        Assert.Equal(1, CountNamed("Missile(Clone)"));
        // 1.6 seconds is just past the 1.5-second gap, so the next press fires again.
        Wait(1.6f);
        Click("fireBtn");
        Assert.Equal(2, CountNamed("Missile(Clone)"));
    }

    /// <summary>A missile put on the target, which hits it in the next frame.</summary>
    static void MissileHits(GameObject target)
    {
        // Used where a hit must land after a target has already reached zero health.
        Object.Instantiate(Resources.Load("FiresAndDamage/Missile"), target.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Counts live objects by exact name. Unity appends "(Clone)" to instantiated copies, so
    /// callers pass that suffix.
    /// </summary>
    static int CountNamed(string name)
    {
        int n = 0;
        foreach (GameObject go in Engine.Objects) if (go.name == name) n++;
        return n;
    }

    [Fact]
    public void BaseLosesOneABulletTenAMissileShowsFlamesAndGoesAtZero()
    {
        StartMission(1, 2);
        Wait(3.6f);
        Click("fireSwitchOnBtn");
        Click("fireBtn");
        Wait(2.5f);
        EnemyBase b = Get<EnemyBase>("Base1");
        // 98 is two bullet hits of one point each below 100.
        Assert.Equal(98, Field(b, "Health"));
        // Damage alone turns on the base's large flames.
        Assert.True(Find("Base1").transform.Find("fire/large flames").GetComponent<ParticleRenderer>().enabled);
        Click("switchWeaponBtn");
        Click("fireBtn");
        Wait(2.5f);
        // One missile takes ten more: 98 − 10 = 88.
        Assert.Equal(88, Field(b, "Health"));
    }

    [Fact]
    public void EnemyShipAboveLevelFourFiresAtThePlayer_AndSinksUnderFire()
    {
        // Level 5 is above four, so its enemy ships turn and fire, unlike the level 4 case in
        // RuleTests.
        StartMission(1, 5);
        GameObject enemy = GameObject.FindWithTag("EnemyShip");
        // Placed 30 units from the enemy, inside its firing range.
        Ship.transform.position = enemy.transform.position + new Vector3(0, 0, 30);
        Wait(3.6f);
        Missiles();
        // Five missiles of ten points each, fired 1.6 seconds apart to clear the cooldown, take
        // the enemy to zero while it fires back.
        for (int i = 0; i < 5; i++)
        {
            Click("fireBtn");
            Wait(1.6f);
        }
        Assert.True(Ship.GetComponent<MoveShip>().Health < 100);
        Assert.Contains("Enemy Health :0", Printed);
        // One more hit while it sinks.
        MissileHits(enemy);
        Wait(2);
        // The extra hit must neither stop the sinking nor add a second explosion: the enemy is
        // destroyed and exactly one SmallExplosion exists.
        Assert.False(enemy);
        Assert.Contains("sound: blast_final", Printed);
        Assert.Equal(1, CountNamed("SmallExplosion(Clone)"));
    }

    [Fact]
    public void EachEnemyShipAimsAndFiresItsOwnGuns()
    {
        StartMission(1, 5);
        // The second ship found is used, so the check covers a ship other than the first one.
        Transform second = GameObject.FindGameObjectsWithTag("EnemyShip")[1].transform;
        Ship.transform.position = second.position + new Vector3(0, 0, 20);
        Wait(0.6f);
        Transform nozzle = second.Find("EnemyBulletNozzle");
        Vector3 toShip = GameObject.FindWithTag("EnemyGunsRef").transform.position - nozzle.position;
        // The nozzle's forward direction must point at the EnemyGunsRef object to within 0.01.
        Assert.True(Vector3.Distance(nozzle.TransformDirection(Vector3.forward), toShip.normalized) < 0.01f);
        // After 0.6 seconds a bullet must already exist within one unit of that nozzle.
        Assert.True(Vector3.Distance(Find("Bullet(Clone)").transform.position, nozzle.position) < 1);
    }

    [Fact]
    public void PlayerShipHitByAMissileLosesTenWithSoundAndFlames()
    {
        StartMission(1, 2);
        MissileHits(Ship);
        // One frame is enough for the hit: 100 − 10 = 90.
        Engine.Frame();
        Assert.Equal(90, Ship.GetComponent<MoveShip>().Health);
        Assert.Contains("sound: blast_small", Printed);
        Assert.True(Ship.transform.Find("fire/large flames").GetComponent<ParticleRenderer>().enabled);
    }

    [Fact]
    public void CrashEndsTheMissionWithExplosionFailedMenuAdAndHalt()
    {
        StartMission(1, 2);
        // Fourteen seconds of full forward stick run the ship down to zero health.
        Engine.Stick(0, 1);
        Wait(14);
        Assert.Equal(0, Ship.GetComponent<MoveShip>().Health);
        Assert.True(Find("SmallExplosion(Clone)"));
        Assert.Contains("sound: blast_final", Printed);
        // The failed menu follows two seconds after the blast and the ad four seconds after that,
        // leaving the game halted at time scale 0.
        Wait(2);
        Assert.True(Find("MissionFailedMenu(Clone)"));
        Wait(4);
        Assert.Contains("ads: load ad", Printed);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LastTargetGoneCompletesTheMissionAndUnlocksTheNextLevel()
    {
        // Mode 2, level 1 has only Base1 and no time limit, per the level table.
        PlayerPrefManager.SetMaxEP(2);
        StartMission(2, 1);
        Wait(3.6f);
        Missiles();
        // Ten missiles of ten points each take Base1 from 100 to 0.
        for (int i = 0; i < 10; i++)
        {
            Click("fireBtn");
            Wait(1.6f);
        }
        // One more hit while it sinks.
        MissileHits(Find("Base1"));
        Wait(2);
        // Base1 is gone, and exactly one explosion exists despite the extra hit.
        Assert.False(Find("Base1"));
        Assert.Equal(1, CountNamed("SmallExplosion(Clone)"));
        Assert.Contains("sound: mission_complete", Printed);
        // Completing level 1 raises the saved level number to 2.
        Assert.Equal(2, PlayerPrefManager.GetLevelNumber());
        Wait(3);
        Assert.True(Find("MissionCompleteMenu(Clone)"));
        Assert.Contains("sound: mission_complete_menu", Printed);
        Wait(4);
        Assert.Contains("ads: load ad", Printed);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimerCountsDownPlaysLowTimeAndFailsAtZero()
    {
        PlayerPrefManager.SetLevelNumber(2);
        StartMission(1, 2);
        // Removing the enemy ship leaves Base1 as the only target, so here only the timer can end
        // the mission.
        Object.Destroy(GameObject.FindWithTag("EnemyShip"));
        Wait(3.6f);
        Assert.Equal("01:59", Label("timerLbl"));
        // By 104.6 seconds the low-time music is playing, and by 124.6 seconds the 120-second
        // clock has run out.
        Wait(101);
        Assert.Equal("low_time", Music.clip.name);
        Wait(20);
        Assert.Contains("sound: mission_fail", Printed);
        // A pause before the failed menu, and the last target sunk after the timeout, change nothing.
        Click("pauseBtn");
        Click("resumeBtn");
        // Ten missile hits sink Base1 after the timeout, and the outcome must still be a failure.
        for (int i = 0; i < 10; i++)
            MissileHits(Find("Base1"));
        Wait(2);
        Assert.True(Find("MissionFailedMenu(Clone)"));
        Assert.Contains("sound: mission_failed_menu", Printed);
        Wait(4);
        Assert.Equal(0, Time.timeScale);
        // There is exactly one failed menu and the saved level is still 2, so nothing was
        // unlocked.
        Assert.Equal(1, CountNamed("MissionFailedMenu(Clone)"));
        Assert.Equal(2, PlayerPrefManager.GetLevelNumber());
    }

    [Fact]
    public void TargetsLabelShowsTheLiveCount()
    {
        // Level 3 has two enemy ships and one base, hence three targets.
        StartMission(1, 3);
        Assert.Equal("Targets: 3", Label("targetsLbl"));
        Object.Destroy(GameObject.FindWithTag("EnemyShip"));
        // Object.Destroy takes effect at the end of a frame, so two frames run before the label is
        // read.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal("Targets: 2", Label("targetsLbl"));
    }

    [Fact]
    public void PauseHaltsTheGameAndResumeGoesOn()
    {
        StartMission(1, 2);
        Wait(3.6f);
        Click("pauseBtn");
        Assert.True(Find("MissionPauseMenu(Clone)"));
        Assert.Equal(0, Time.timeScale);
        // With time scale 0 the timer label must not change over two seconds.
        string time = Label("timerLbl");
        Wait(2);
        Assert.Equal(time, Label("timerLbl"));
        Click("resumeBtn");
        Assert.False(Find("MissionPauseMenu(Clone)"));
        Assert.Equal(1, Time.timeScale);
        // Two Escape presses must leave exactly one pause menu: no duplicate, and not none.
        Engine.Key(KeyCode.Escape);
        Engine.Key(KeyCode.Escape);
        Assert.Single(GameObject.FindGameObjectsWithTag("MissionPauseMenu"));
    }

    [Fact]
    public void EndMenuButtonsGoToTheNextLevelOrBackToTheMenus()
    {
        StartMission(1, 2);
        Open("Menus/MissionCompleteMenu");
        Engine.Frame();
        Assert.Contains("sound: mission_complete_menu", Printed);
        // From level 2, Next moves to level 3 and loads the day scene.
        Click("nextBtn");
        Assert.Equal(3, Constants.CURRENT_LEVEL);
        Assert.Equal(Constants.DAY_SCENE_IDENTIFIER, Engine.SceneName);

        Open("Menus/MissionFailedMenu");
        // Restart keeps the level at 3 and reloads a scene that contains Root.
        Click("restartBtn");
        Assert.Equal(3, Constants.CURRENT_LEVEL);
        Assert.True(Find("Root"));

        Open("Menus/MissionFailedMenu");
        Click("levelsBtn");
        Engine.Frame();
        Assert.True(Find("MissionSelectionMenu(Clone)"));

        // After a mode 0, level 0 start, the complete menu's levels button opens the mode menu
        // instead of the level list.
        StartMission(0, 0);
        Open("Menus/MissionCompleteMenu");
        Click("levelsBtn");
        Engine.Frame();
        Assert.True(Find("MissionModeSelectionMenu(Clone)"));
    }

    [Fact]
    public void HudHomeButtonReturnsToTheMenuScene()
    {
        StartMission(1, 2);
        Click("homeBtn");
        Assert.Equal("MenuScene", Engine.SceneName);
        Assert.False(Find("Root"));
    }

    [Fact]
    public void TutorialWaitsForEachInputAndUnlocksLevelTwo()
    {
        StartMission(1, 1);
        Assert.True(Constants.IS_TUTORIAL);
        Wait(11);
        Assert.True(Find("TutorialArrow(Clone)"));
        Engine.Stick(0, 0.2f);
        Wait(0.1f);
        Engine.Stick(0, 0);
        Wait(12);
        Click("cameraBtn");
        Wait(58);
        // About 81 seconds in, the fire switch still takes no press; three seconds later it does.
        Assert.False(Engine.Click("fireSwitchOnBtn"));
        Wait(3);
        Click("fireSwitchOnBtn");
        Wait(12);
        Click("fireBtn");
        Wait(14);
        Click("switchWeaponBtn");
        Wait(14);
        // The mission is not complete before this last fire press, and that press ends the
        // tutorial.
        Assert.False(Find("MissionCompleteMenu(Clone)"));
        Click("fireBtn");
        Wait(4);
        Assert.True(Find("MissionCompleteMenu(Clone)"));
        Assert.Equal(2, PlayerPrefManager.GetLevelNumber());
        Wait(3);
        Assert.Contains("ads: load ad", Printed);
        // Once the ad is loaded, both overlays are down and time stays halted.
        Assert.False(LoadMaster.instance.loadingScreen.activeSelf);
        Assert.False(LoadMaster.instance.blackScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FireSwitchPulsesWhileATargetIsInRange()
    {
        StartMission(1, 2);
        Wait(0.5f);
        // With targets in range at the start, the button's scale pulses away from 1.
        Assert.NotEqual(1, Find("fireSwitchOnBtn").transform.localScale.x);
        // At (0, 0, 100) no target is in range, so the scale settles back to one within half a
        // second.
        Ship.transform.position = new Vector3(0, 0, 100);
        Wait(0.5f);
        Assert.Equal(Vector3.one, Find("fireSwitchOnBtn").transform.localScale);
    }

    [Fact]
    public void RootScriptLoadsTheShipFillsTheCamerasAndHidesTheFireHud()
    {
        // A bare scene holding only Root, its two scripts and a tagged healthBox sprite shows that
        // RootScript sets up the ship, cameras and HUD by itself.
        Engine.RegisterScene("RootScene", () =>
        {
            GameObject root = new GameObject("Root");
            root.AddComponent<SwitchCameras>();
            root.AddComponent<RootScript>();
            new GameObject("healthBox") { tag = "healthBox" }.AddComponent<UISprite>();
        });
        Engine.LoadScene("RootScene");
        Engine.Frame();
        Assert.True(Ship);
        Assert.True(Get<Camera>("CamBack").enabled);
        Assert.False(Get<Camera>("CamBullet").enabled);
        Assert.False(RootScript.HUD_Fire.activeSelf);
    }
}
