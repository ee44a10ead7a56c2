/*
 * Runs one level. Start spawns the player ship and fire HUD, reads the level's time limit and
 * starts the radar. Update then counts down a 3.5-second ready delay and the level timer, and
 * recounts the active enemies. Enemy scripts call enemyKilled, which on the last kill plays the
 * success sound, unlocks progress and shows the complete menu; running out of time shows the fail
 * menu instead. Both menus call haltGame after a delay, which, like the pause path, freezes time
 * and mutes sound until unhaltGame undoes it.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    private bool isMissionFinished = false;
    private bool isMissionPaused = false;
 
    private bool isReady = false;

    private GameObject hud;
    /// <summary>
    /// Static so Hud can swap between the ship HUD and the fire HUD without finding this component.
    /// </summary>
    public static GameObject HUD_Ship;
    public static GameObject HUD_Fire;

    /// <summary>
    /// Recounted from the EnemyShip and Base tags at the end of every Update, so values set by
    /// setActiveEnemies or enemyKilled last only until the next frame.
    /// </summary>
    public int activeEnemies;

    private Radar radarImpl;

    private float levelTime = 0;

    //HUD Objects
    private UILabel timerText;
    
    private float readyTime = 3.5f;

	void Start () {
        LoadMaster.instance.CloseBlackScreen();
        LoadMaster.instance.CloseLoadingScreen();

        loadShip();
        startLevel();

        //Start Game
        Time.timeScale = 1;
        // Cleared here because the flag is static and the enemy scripts may have set it during an
        // earlier level.
        Constants.STOP_LEVEL_TIMER = false;
        //Load Radar
        Debug.Log("Load Radar");
        radarImpl = (Radar)gameObject.GetComponent(typeof(Radar));
        radarImpl.Init();

        if (Constants.IS_TUTORIAL)
        {
            isReady = true;
            GameObject readyLabel = GameObject.FindGameObjectWithTag("ReadyLbl");
            readyLabel.SetActive(false);
        }

        // The fire-switch button stays unclickable until the ready delay in Update ends.
        setHudBtnEnable(false);
	}

    void Update()
    {
        timerText = GameObject.FindWithTag("levelTimerLabel").GetComponent<UILabel>();
        if (!isReady)
        {
            readyTime -= Time.deltaTime;
            if (readyTime <= 0)
            {
                isReady = true;
                GameObject readyLabel = GameObject.FindGameObjectWithTag("ReadyLbl");
                readyLabel.SetActive(false);
                setHudBtnEnable(true);
            }
        }

        // The label shows the time from before this frame's subtraction. While the game is paused,
        // halted or stopped by the last kill, levelTime is left unchanged.
        if (!isMissionFinished && !isMissionPaused && isReady && (levelTime > 0) && !Constants.STOP_LEVEL_TIMER)
        {
            timerText.text = formatTimer();
            levelTime -= Time.deltaTime;
            if (levelTime < Constants.TIME_LOWTIME_INDICATOR)
            {
                SoundManager soundManager = (SoundManager)GameObject.FindGameObjectWithTag("SoundManager").GetComponent(typeof(SoundManager));
                soundManager.lowTimeSound();
            }
        }

        // Levels 0 and 1 never fail on time. Setting isMissionFinished makes this run once, and
        // the fail menu follows two seconds after the fail sound.
        if (!isMissionFinished && (levelTime <= 0) && Constants.CURRENT_LEVEL > 1)
        {
            isMissionFinished = true;
            //Pop-Up
            SoundManager soundManager = (SoundManager)GameObject.FindGameObjectWithTag("SoundManager").GetComponent(typeof(SoundManager));
            soundManager.missionFailSound();
            Invoke("showMissionFailMenu", 2f);   
        }
               
        // Update active enemies count.
        activeEnemies = GameObject.FindGameObjectsWithTag("EnemyShip").Length
                        + GameObject.FindGameObjectsWithTag("Base").Length;
    }
	
    void startLevel()
    {
        isMissionFinished = false;
        LevelManager.startLevel();
        levelTime = LevelManager.levelTime;
    }

    void loadShip()
    {
        Debug.Log("Load ship");
        Instantiate(Resources.Load("BattleShips/Hamina"));

        SwitchCameras cameraController = (SwitchCameras)GameObject.Find("Root").GetComponent(typeof(SwitchCameras));
        cameraController.populateCamArrays();
        Constants.shouldChangeCamType = true;
        Constants.isGunView = false;

        Instantiate (Resources.Load ("HUDs/HUD_Fire"));
        HUD_Ship = GameObject.FindGameObjectWithTag("HUD_Ship");
        HUD_Fire = GameObject.FindGameObjectWithTag("HUD_Fire");
        HUD_Fire.SetActive(false);
    }

    public void haltGame(bool finishLevel, bool isSuccess)
    {
    	radarImpl.enabled = false;
        // Once a level is finished, a later pause call cannot clear that state; a finishing call
        // always clears the paused flag.
        isMissionFinished = isMissionFinished || finishLevel;
    	isMissionPaused = !finishLevel;
    	// A time scale of 0 makes Time.deltaTime 0, which freezes the countdowns in Update and all
    	// deltaTime-driven movement.
    	Time.timeScale = 0;
        GameObject soundManagerObj = GameObject.FindGameObjectWithTag("SoundManager");
        SoundManager soundManager = (SoundManager) soundManagerObj.GetComponent(typeof(SoundManager));
        soundManager.muteSound();

    }

    public void unhaltGame()
    {
    	radarImpl.enabled = true;
    	Time.timeScale = 1;
    	isMissionPaused = false;
        GameObject soundManagerObj = GameObject.FindGameObjectWithTag("SoundManager");
        SoundManager soundManager = (SoundManager) soundManagerObj.GetComponent(typeof(SoundManager));
        soundManager.UnmuteSound();
    }

    public void unlockNextLevel()
    {
        // Progress unlocks only while playing the highest unlocked episode, so replaying earlier
        // episodes changes nothing. Finishing level 9 of episode 1 or 2 unlocks the next episode,
        // with the unlock menu shown only in day mode; episode 3 has no episode after it.
        if (Constants.CURRENT_LEVEL == Constants.GAME_MAX_LEVEL)
        {
            if (Constants.CURRENT_MODE_IDENTIFIER == PlayerPrefManager.GetMaxEP()
                && Constants.CURRENT_MODE_IDENTIFIER < Constants.GAME_MAX_EP)
            {
                if (Constants.CURRENT_MODE_IDENTIFIER == Constants.DAY_MODE_IDENTIFIER)
                {
                    Instantiate(Resources.Load("Menus/EpisodeUnlock"));
                }
                PlayerPrefManager.UnlockNextEP();
            }
        }
        else if (Constants.CURRENT_LEVEL < Constants.GAME_MAX_LEVEL
            && Constants.CURRENT_MODE_IDENTIFIER == PlayerPrefManager.GetMaxEP()
            && Constants.CURRENT_LEVEL == PlayerPrefManager.GetLevelNumber())
        {
            // Below the last level, the next level unlocks only when the finished level is the
            // highest unlocked one.
            PlayerPrefManager.UnlockNextLevel();
        }
    }

    public void setActiveEnemies(int enemyCount)
    {
        activeEnemies = enemyCount;
    }

    public void enemyKilled()
    {
        // The last recount still included the dying enemy, so subtracting one gives the count
        // without it: with two enemies counted and one killed, 1 remains and the mission goes on.
        activeEnemies--;
        // isMissionFinished keeps a time-out from also counting as a win, and stops later kills
        // from repeating the success steps.
        if(activeEnemies <= 0 && !isMissionFinished)
        {
            Constants.isGunView = false;
            SoundManager soundManager = (SoundManager) GameObject.FindGameObjectWithTag("SoundManager").GetComponent(typeof(SoundManager));
            soundManager.missionCompleteSound();
            isMissionFinished = true;
            unlockNextLevel();
            //Pop-Up
            radarImpl.enabled = false;
            Invoke("showMissionCompleteMenu", 3f);
        }
    }

    void showMissionFailMenu()
    {
        StartCoroutine(LoadMaster.instance.ShowAdvertisement());
        GameObject soundManagerObj = GameObject.FindGameObjectWithTag("SoundManager");
        SoundManager soundManager = (SoundManager)soundManagerObj.GetComponent(typeof(SoundManager));
        soundManager.muteSound();
        radarImpl.enabled = false;
        GameObject failMenu = (GameObject)Instantiate(Resources.Load("Menus/MissionFailedMenu"));
        iTween.ScaleBy(failMenu, iTween.Hash("x", 1.3f, "y", 1.3f, "z", 1.3f, "time", 5f));
        // The halt comes four seconds later, while the five-second scale tween on the menu is
        // still running.
        Invoke("callFailHaltGame", 4f);
    }

    void showMissionCompleteMenu()
    {
        StartCoroutine(LoadMaster.instance.ShowAdvertisement());
        GameObject soundManagerObj = GameObject.FindGameObjectWithTag("SoundManager");
        SoundManager soundManager = (SoundManager)soundManagerObj.GetComponent(typeof(SoundManager));
        soundManager.muteSound();
        GameObject successMenu = (GameObject)Instantiate(Resources.Load("Menus/MissionCompleteMenu"));
        iTween.ScaleBy(successMenu, iTween.Hash("x", 1.3f, "y", 1.3f, "z", 1.3f, "time", 5f));
        Invoke("callSuccessHaltGame", 4f);
    }

    void callSuccessHaltGame()
    {
        GamePlayManager gameManager = (GamePlayManager)GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
        gameManager.haltGame(true, true);
    }

    void callFailHaltGame()
    {
        GamePlayManager gameManager = (GamePlayManager)GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
        gameManager.haltGame(true, false);
    }

    public int currentEnemies()
    {
        return activeEnemies;
    }

    private string formatTimer()
    {
        string toReturn = string.Empty;
        // The division is in floats, so every positive time takes this branch. For example, 125.7
        // gives 2 minutes, and (int)125.7 % 60 gives 5 seconds, formatted as 02:05.
        if ((levelTime / 60) > 0)
        {
            int minutes = (int) (levelTime / 60);
            if( minutes < 10)
            {
                toReturn = "0";
            }
            toReturn += minutes + ":";
            int seconds = (int)levelTime % 60;
            if (seconds < 10)
            {
                toReturn += "0";
            }
            toReturn += seconds;
        }
        else
        {
            toReturn = "00:";
            if (levelTime < 10)
            {
                toReturn += "0";
            }
            toReturn += levelTime;
        }

        return  toReturn;
    }

    private void setHudBtnEnable(bool isEnabled)
    {
        GameObject buttonObj = GameObject.FindGameObjectWithTag("FireSwitchBtn");
        buttonObj.collider.enabled = isEnabled;
    }
}
