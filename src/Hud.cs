/*
 * Serves every HUD button and the enemy counter label with one script, choosing its behaviour from
 * the object's name or tag. Clicks set the camera flags in Constants before asking Root's
 * SwitchCameras to switch, swap GamePlayManager's static ship and fire HUDs, fire through the
 * player's MoveShip, or pause through haltGame. During a tutorial, clicking the button the current
 * step asks for removes the instruction arrow and marks that step's input as done.
 */
using UnityEngine;

public class Hud : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The names are checked one after another without else, but an object has only one name, so
    /// only its matching branch runs.
    /// </summary>
    void OnClick()
    {
        if (gameObject.name == "cameraBtn")
        {
            if (Constants.IS_TUTORIAL)
            {
                // Only the button named by the current tutorial step completes that step; other
                // buttons still work but leave IS_TUTORIAL_INPUT_DONE unchanged.
                if ((Constants.TUTORIAL_Instructions_Mode.CompareTo(Constants.TUTORIAL_ShipCam_Instructions)) == 0)
                {
                    GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
                    if (arrow)
                    {
                        Destroy(arrow);
                    }
                    Constants.IS_TUTORIAL_INPUT_DONE = true;
                }
            }

            // The camera button forces the ship view and the weapon button the gun view. Both
            // leave shouldChangeCamType false, unlike the fire-mode switch and its exit, which set
            // it true.
            Constants.isGunView = false;
            Constants.shouldChangeCamType = false;
            switchingCam();
        }

        if (gameObject.name == "switchWeaponBtn")
        {
            if (Constants.IS_TUTORIAL)
            {
                if ((Constants.TUTORIAL_Instructions_Mode.CompareTo(Constants.TUTORIAL_SwitchWeapon_Instructions)) == 0)
                {
                    GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
                    if (arrow)
                    {
                        Destroy(arrow);
                    }
                    Constants.IS_TUTORIAL_INPUT_DONE = true;
                }
            }

            Constants.isGunView = true;
            Constants.shouldChangeCamType = false;
            switchingCam();
        }

        if (gameObject.name == "fireBtn")
        {
            if (Constants.IS_TUTORIAL)
            {
                if ((Constants.TUTORIAL_Instructions_Mode.CompareTo(Constants.TUTORIAL_DoFire_Instructions)) == 0)
                {
                    GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
                    if (arrow)
                    {
                        Destroy(arrow);
                    }
                    Constants.IS_TUTORIAL_INPUT_DONE = true;
                }
            }

            GameObject shipObject = GameObject.FindGameObjectWithTag("PlayerShip");
            MoveShip moveShip = (MoveShip) shipObject.GetComponent(typeof(MoveShip));
            moveShip.doFire();
        }

        if (gameObject.name == "fireSwitchOnBtn")
        {
            if (Constants.IS_TUTORIAL)
            {
                if ((Constants.TUTORIAL_Instructions_Mode.CompareTo(Constants.TUTORIAL_SwitchFireMode_Instructions)) == 0)
                {
                    GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
                    if (arrow)
                    {
                        Destroy(arrow);
                    }
                    Constants.IS_TUTORIAL_INPUT_DONE = true;
                }
            }

            SwitchTheFireMode();
        }

        if (gameObject.name == "exitFireBtn")
        {
            // Undoes SwitchTheFireMode: the ship HUD comes back, the view returns to the ship and
            // a camera-type change is requested.
            GamePlayManager.HUD_Ship.SetActive(true);
            GamePlayManager.HUD_Fire.SetActive(false);
            GameObject shipObject = GameObject.FindGameObjectWithTag("PlayerShip");
            MoveShip moveShip = (MoveShip)shipObject.GetComponent(typeof(MoveShip));
            moveShip.switchHud();

            Constants.isGunView = false;
            Constants.shouldChangeCamType = true;
            switchingCam();
        }

        if (gameObject.name == "homeBtn")
        {
            Application.LoadLevel("MenuScene");
        }

        if (gameObject.name == "pauseBtn")
        {
            pauseGame();
        }
    }

    void Update()
    {
       	// Escape also pauses, but only through the pause button's instance and only when no pause
       	// menu is open, so repeated presses do not stack menus or halt calls.
       	if (gameObject.name == "pauseBtn" && Input.GetKeyDown(KeyCode.Escape) && GameObject.FindGameObjectWithTag("MissionPauseMenu") == null)
        {
            pauseGame();
        }

        if (gameObject.tag == "EnemyCounterLbl")
        {
            UILabel enemyCounterLabelObj = gameObject.GetComponent<UILabel>();
            int enemyCount = GameObject.Find("Root").GetComponent<GamePlayManager>().currentEnemies();
            // Counts below zero are shown as 0.
            enemyCounterLabelObj.text = "Targets: " + (enemyCount < 0 ? 0 : enemyCount);
        }
    }

    void switchingCam()
    {
        SwitchCameras cameraController = (SwitchCameras)GameObject.Find("Root").GetComponent(typeof(SwitchCameras));
        cameraController.switchCamera();
    }

    void pauseGame()
    {
        Instantiate(Resources.Load("Menus/MissionPauseMenu"));
        GamePlayManager gameManager = (GamePlayManager)GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
        gameManager.haltGame(false, false);
    }

    public void SwitchTheFireMode()
    {
        GamePlayManager.HUD_Ship.SetActive(false);
        GamePlayManager.HUD_Fire.SetActive(true);

        GameObject shipObject = GameObject.FindGameObjectWithTag("PlayerShip");
        MoveShip moveShip = (MoveShip) shipObject.GetComponent(typeof(MoveShip));
        moveShip.switchHud();

        Constants.isGunView = true;
        Constants.shouldChangeCamType = true;
        switchingCam();
    }

    public void isInRange()
    {
        // Both range handlers do nothing in gun view, so the button's pulse starts and stops only
        // while the ship view is shown.
        if (!Constants.isGunView)
        {
            GameObject fireSwitchBtn = GameObject.FindGameObjectWithTag("FireSwitchBtn");
            if (fireSwitchBtn)
            {
                iTween.Resume(fireSwitchBtn);
                // ScaleBy multiplies the current scale by 0.5 over one second and repeats in a
                // loop, which gives a shrinking pulse.
                iTween.ScaleBy(fireSwitchBtn, iTween.Hash("x", 0.5f, "y", 0.5f, "z", 0.5f, "time", 1f, "loopType", "loop"));
            }
        }
    }

    public void isOutOfRange()
    {
        if (!Constants.isGunView)
        {
            GameObject fireSwitchBtn = GameObject.FindGameObjectWithTag("FireSwitchBtn");
            if (fireSwitchBtn)
            {
                iTween.Pause(fireSwitchBtn);
                // Pausing the tween can leave the button mid-pulse, so its scale is reset to 1 on
                // every axis.
                Vector3 scalePos = fireSwitchBtn.transform.localScale;
                scalePos.x = 1f;
                scalePos.y = 1f;
                scalePos.z = 1f;
                fireSwitchBtn.transform.localScale = scalePos;
            }
        }
    }
}
