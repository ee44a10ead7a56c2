// Unity's editor part, done in code: the scenes and prefabs as the scripts look them up (names, tags,
// components, colliders, children). Art is a blank placeholder. UI roots stand 1000 units above the
// sea, apart from the world, as NGUI's UI root does.
using UnityEngine;

public static class Scenes
{
    const float UI = 1000f;

    public static void Register()
    {
        Engine.RegisterScene("MenuScene", MenuScene);
        Engine.RegisterScene(Constants.DAY_SCENE_IDENTIFIER, MissionScene);
        Engine.RegisterScene(Constants.AFTERNOON_SCENE_IDENTIFIER, MissionScene);

        Engine.RegisterPrefab("BattleShips/Hamina", Hamina);
        Engine.RegisterPrefab("BattleShips/Enemy1", Enemy1);
        Engine.RegisterPrefab("HUDs/HUD_Fire", HudFire);
        Engine.RegisterPrefab("HUDs/TutorialArrow", () => Obj("TutorialArrow", null, "InstructionArrow"));
        Engine.RegisterPrefab("FiresAndDamage/Bullet", () => Projectile("Bullet"));
        Engine.RegisterPrefab("FiresAndDamage/Missile", () => Projectile("Missile"));
        foreach (string plain in new[] { "FiresAndDamage/SmallExplosion", "FiresAndDamage/GunSpark", "FiresAndDamage/MissileSpark",
                                         "Menus/LoadingMessage", "Menus/LoadingMission", "Menus_New/PlaneSelectionMenu", "Menus_New/SettingsMenu" })
            Engine.RegisterPrefab(plain, () => Obj(plain.Substring(plain.IndexOf('/') + 1), null, null, 0, UI));

        Engine.RegisterPrefab("Menus/MainMenu", MainMenu);
        Engine.RegisterPrefab("Menus/SettingsMenu", SettingsMenu);
        Engine.RegisterPrefab("Menus/MissionModeSelectionMenu", ModeMenu);
        Engine.RegisterPrefab("Menus/MissionSelectionMenu", MissionMenu);
        Engine.RegisterPrefab("Menus/MissionPauseMenu",
            () => Menu<LevelControllerScript>("MissionPauseMenu", "MissionPauseMenu", "resumeBtn", "homeBtn", "restartBtn", "levelsBtn"));
        Engine.RegisterPrefab("Menus/MissionFailedMenu", () => EndMenu("MissionFailedMenu", "levelsBtn", "restartBtn"));
        Engine.RegisterPrefab("Menus/MissionCompleteMenu", () => EndMenu("MissionCompleteMenu", "levelsBtn", "nextBtn", "restartBtn"));
        Engine.RegisterPrefab("Menus/EpisodeUnlock", EpisodeUnlock);
        Engine.RegisterPrefab("Menus/RateUsMenu", () => Menu<RateUsDialogueScript>("RateUsMenu", "RateUsMenu", "laterBtn", "rateBtn"));
        Engine.RegisterPrefab("Menus/MainSelectionMenu", () => Menu<MainSelectionMenuScript>("MainSelectionMenu", "MainSelectionMenu",
            "achievementsBtn", "backBtn", "missionBtn", "leaderBoardBtn", "planesBtn", "settingsBtn", "startBtn", "storeBtn"));
        Engine.RegisterPrefab("Menus_New/MissionModeSelectionMenu", () => Menu<ModeSelectionMenuScript>("MissionModeSelectionMenu", "ModeMenu",
            "backBtn", "daySelectBtn", "nightSelectBtn"));
    }

    static GameObject Obj(string name, GameObject parent, string tag = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    static GameObject Button<T>(string name, GameObject parent, string tag = null) where T : MonoBehaviour, new()
    {
        GameObject go = Obj(name, parent, tag);
        go.AddComponent<Collider>();
        go.AddComponent<T>();
        return go;
    }

    static GameObject Menu<T>(string name, string tag, params string[] buttons) where T : MonoBehaviour, new()
    {
        GameObject root = Obj(name, null, tag, 0, UI);
        foreach (string button in buttons) Button<T>(button, root);
        return root;
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static void Flames(GameObject owner)
    {
        GameObject flames = Obj("large flames", Obj("fire", owner));
        flames.AddComponent<ParticleRenderer>();
        flames.AddComponent<ParticleAnimator>();
    }

    static UILabel Label(string name, GameObject parent, string tag, string text)
    {
        UILabel label = Obj(name, parent, tag).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static void SoundManager(string music)
    {
        GameObject go = Obj("SoundManager", null, "SoundManager");
        go.AddComponent<AudioSource>().clip = Clip(music);
        SoundManager sm = go.AddComponent<SoundManager>();
        sm.blastSmall = Clip("blast_small");
        sm.blastFinal = Clip("blast_final");
        sm.gun = Clip("gun");
        sm.missile = Clip("missile");
        sm.missionComplete = Clip("mission_complete");
        sm.missionFail = Clip("mission_fail");
        sm.lowTime = Clip("low_time");
    }

    static void MenuScene()
    {
        MainMenu().name = "MainMenu";
        Obj("MenuManager", null).AddComponent<MenuManagerScript>();
        SoundManager("menus");
        GameObject loadMaster = Obj("LoadMaster", null, null, 0, UI);
        LoadMaster lm = loadMaster.AddComponent<LoadMaster>();
        lm.loadingScreen = Obj("loadingScreen", loadMaster);
        lm.blackScreen = Obj("blackScreen", loadMaster);
        lm.loadingScreen.SetActive(false);
        lm.blackScreen.SetActive(false);
    }

    static GameObject MainMenu()
    {
        return Menu<MainMenuScript>("MainMenu", "MainMenu", "playBtn", "settingsBtn", "twitterBtn", "fbBtn",
            "moreGamesBtn", "removeAdsBtn", "slotBtn", "scratchBtn", "googlePlusBtn");
    }

    static GameObject SettingsMenu()
    {
        GameObject root = Menu<SettingsMenuScript>("SettingsMenu", "SettingsMenu", "closeBtn");
        foreach (string name in new[] { "musicOffBtn", "musicOnBtn", "soundOffBtn", "soundOnBtn" })
        {
            GameObject button = Button<SettingsMenuScript>(name, root);
            UIImageButton image = button.AddComponent<UIImageButton>();
            image.target = button.AddComponent<UISprite>();
            image.normalSprite = image.hoverSprite = image.target.spriteName = name.Contains("Off") ? "off-unselected" : "on-unselected";
        }
        return root;
    }

    static GameObject ModeMenu()
    {
        GameObject root = Menu<MissionModeSelectionMenuScript>("MissionModeSelectionMenu", "ModeMenu",
            "easyBtn", "mediumBtn", "hardBtn", "homeBtn", "backBtn");
        for (int i = 2; i <= Constants.GAME_MAX_EP; i++) Obj("lock_" + i, root);
        return root;
    }

    static GameObject MissionMenu()
    {
        GameObject root = Menu<MissionSelectionMenuScript>("MissionSelectionMenu", "MissionSelectionMenu", "homeBtn", "backBtn");
        for (int i = 1; i <= Constants.GAME_MAX_LEVEL; i++)
        {
            Button<MissionSelectionMenuScript>("levelBtn_" + i, root);
            if (i > 1) Obj("lock_" + i, root, "lock_" + i);
        }
        return root;
    }

    static GameObject EndMenu(string name, params string[] buttons)
    {
        GameObject root = Menu<LevelControllerScript>(name, null, buttons);
        GameObject home = Button<LevelControllerScript>("homeBtn", root);
        home.AddComponent<AudioSource>();
        LevelControllerScript controller = home.GetComponent<LevelControllerScript>();
        controller.misisonFailSound = Clip("mission_failed_menu");
        controller.misisonCompleteSound = Clip("mission_complete_menu");
        root.AddComponent<MissionCompleteMedalScript>();
        return root;
    }

    static GameObject EpisodeUnlock()
    {
        GameObject root = Menu<Close>("EpisodeUnlock", null, "exitBtn");
        root.transform.Find("exitBtn").GetComponent<Close>().dialogRef = root;
        return root;
    }

    static void MissionScene()
    {
        GameObject root = Obj("Root", null);
        root.AddComponent<GamePlayManager>();
        root.AddComponent<SwitchCameras>();
        root.AddComponent<Radar>();
        SoundManager("gameplay");
        // Base1 lies 30 units ahead of the ship's start (the ship faces -z), in the guns' line of fire.
        Base("Base1", 0, -30);
        Base("Base2", -90, -120);
        Base("Base3", 110, 80);
        HudShip();
        GameObject panel = Obj("InstructionPanel", null, "InstructionPanel", 0, 433.6059f);
        UILabel label = Label("instructionLbl", panel, "InstructionPanelLabel", "");
        label.font = label.gameObject.AddComponent<UIFont>();
        label.lineWidth = 600;
        label.lineHeight = 30;
        label.maxLineCount = 3;
        label.transform.localScale = new Vector3(20, 30, 1);
        label.gameObject.AddComponent<InstructionPanelScript>();
        label.gameObject.AddComponent<InstructionManager>();
        label.gameObject.AddComponent<Hud>();
    }

    static void Base(string name, float x, float z)
    {
        GameObject b = Obj(name, null, "Base", x, 0, z);
        b.AddComponent<Collider>().radius = 4;
        b.AddComponent<EnemyBase>();
        Flames(b);
    }

    static void HudShip()
    {
        GameObject hud = Obj("HUD_Ship", null, "HUD_Ship", 0, UI);
        Button<Hud>("cameraBtn", hud, "PlayerCamBtn");
        Button<Hud>("fireSwitchOnBtn", hud, "FireSwitchBtn");
        Button<Hud>("pauseBtn", hud, "PauseBtn");
        Button<Hud>("homeBtn", hud);
        Label("timerLbl", hud, "levelTimerLabel", "");
        Label("targetsLbl", hud, "EnemyCounterLbl", "").gameObject.AddComponent<Hud>();
        Obj("healthBox", hud, "healthBox").AddComponent<UISprite>();
        Obj("BGHealth", hud, "BGHealth");
        Obj("BGEnemies", hud, "BGEnemies");
        Label("ReadyLbl", hud, "ReadyLbl", "Ready");
        Obj("joyStick", hud, "GameController").AddComponent<JoyStick>();
    }

    static GameObject HudFire()
    {
        GameObject hud = Obj("HUD_Fire", null, "HUD_Fire", 0, UI);
        Button<Hud>("exitFireBtn", hud, "FireSwitchBtn");
        Button<Hud>("fireBtn", hud, "FireWeaponBtn");
        Button<Hud>("switchWeaponBtn", hud, "SwitchWeaponBtn");
        Obj("Cross-air", hud, "Cross-air");
        Obj("healthBox", hud, "healthBox").AddComponent<UISprite>();
        Label("timerLbl", hud, "levelTimerLabel", "");
        Obj("joyStick", hud, "GameController").AddComponent<JoyStick>();
        return hud;
    }

    static GameObject Hamina()
    {
        GameObject ship = Obj("Hamina", null, "PlayerShip");
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<Collider>().radius = 3;
        ship.AddComponent<MoveShip>();
        Obj("CamBack", ship, "CamBack", 0, 5, -15).AddComponent<Camera>();
        Obj("ShipCamRef", ship, "ShipCamRef");
        Obj("EnemyGunsRef", ship, "EnemyGunsRef", 0, 1, 0);
        // The guns' local up points along the ship's forward; aiming turns them about their z.
        GameObject gun = Obj("gun", ship, null, 0, 1, 3);
        gun.transform.localRotation = Quaternion.Euler(90, 0, 0);
        gun.AddComponent<MoveGuns>();
        Obj("BulletNozzle", gun, "BulletNozzle", -0.5f, 1, 0);
        Obj("BulletNozzle2", gun, "BulletNozzle2", 0.5f, 1, 0);
        Obj("CamBullet", gun, "CamBullet", 0, -2, -1).AddComponent<Camera>();
        GameObject missileGun = Obj("missileGun", ship, null, 0, 1, -3);
        missileGun.transform.localRotation = Quaternion.Euler(90, 0, 0);
        missileGun.AddComponent<MoveMissileGun>();
        Obj("MissileNozzle", missileGun, "MissileNozzle", 0, 1, 0);
        Obj("CamMissile", missileGun, "CamMissile", 0, -2, -1).AddComponent<Camera>();
        Flames(ship);
        return ship;
    }

    static GameObject Enemy1()
    {
        GameObject enemy = Obj("Enemy1", null, "EnemyShip");
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<Follow>();
        Obj("Enemy1", enemy).AddComponent<Collider>().radius = 3;
        Obj("EnemyBulletNozzle", enemy, "EnemyBulletNozzle", 2, 1, 5);
        Obj("EnemyMissileNozzle", enemy, "EnemyMissileNozzle", -2, 1, 5);
        Flames(enemy);
        return enemy;
    }

    static GameObject Projectile(string name)
    {
        GameObject shot = Obj(name, null);
        shot.AddComponent<Rigidbody>();
        shot.AddComponent<BulletsDestroyer>();
        Obj(name, shot).AddComponent<Collider>().radius = 0.3f;
        return shot;
    }
}
