/*
 * Holds the game's shared settings and cross-script state as static members, so scripts read and
 * write them without holding references to each other. Follow reads JoyStickY to set enemy
 * acceleration, and Hud sets isGunView and shouldChangeCamType before asking the camera controller
 * to switch. GamePlayManager and the enemy scripts share CURRENT_LEVEL, CURRENT_MODE_IDENTIFIER
 * and STOP_LEVEL_TIMER. Tutorial steps are matched by comparing TUTORIAL_Instructions_Mode with
 * the TUTORIAL_ name strings.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

    // Game Modes
    public const int FREE_MODE_IDENTIFIER = 0;
    public const int DAY_MODE_IDENTIFIER = 1;
    public const int AFTERNOON_MODE_IDENTIFIER = 2;

    public const string DAY_SCENE_IDENTIFIER = "Battleship_War_Day_00";
    public const string AFTERNOON_SCENE_IDENTIFIER = "Battleship_War_AfterNoon_00";

    public static float JoyStickY = 0.0f;
    public static float JoyStickX = 0.0f;
    public static float JoyStickYGun = 0.0f;
    public static bool isGunView = false;
    public static bool shouldChangeCamType = true;

    public static bool IS_TUTORIAL = false;
    public static bool IS_TUTORIAL_INPUT_DONE = false;
    public static string TUTORIAL_JoyStick_Instructions = "TutorialJoyStick";
    public static string TUTORIAL_ShipCam_Instructions = "TutorialShipCam";
    public static string TUTORIAL_SwitchFireMode_Instructions = "TutorialSwitchFireMode";
    public static string TUTORIAL_DoFire_Instructions = "TutorialDoFire";
    public static string TUTORIAL_SwitchWeapon_Instructions = "TutorialSwitchWeapon";
    /// <summary>
    /// Null until a tutorial step is set; Hud calls CompareTo on it whenever IS_TUTORIAL is true,
    /// so tutorial mode needs it assigned before any HUD button is clicked.
    /// </summary>
    public static string TUTORIAL_Instructions_Mode = null;

    public static int CURRENT_LEVEL = 0;
    public static int CURRENT_MODE_IDENTIFIER = 0;

    public static int GAME_MAX_LEVEL = 9;
    public static int GAME_MAX_EP = 3;

    /// <summary>
    /// Starts at 1: GAME_STATE_NORMAL is a compile-time constant, so declaring it further down does
    /// not affect this initializer.
    /// </summary>
    public static int GAME_STATE = GAME_STATE_NORMAL;

    public const int GAME_STATE_NORMAL = 1;
    public const int GAME_STATE_LEVELS = 2;
    public const int GAME_STATE_MODES = 3;

    /// <summary>
    /// When true, GamePlayManager stops counting down levelTime; the enemy scripts set it when the
    /// last active enemy dies.
    /// </summary>
    public static bool STOP_LEVEL_TIMER = false;

    /// <summary>
    /// Seconds left below which GamePlayManager plays the low-time sound, once per frame.
    /// </summary>
    public static float TIME_LOWTIME_INDICATOR = 20.0f;

	//For Instructions
    public static string INSTRUCTION_TutorialIntro = "This tutorial will guide you about Game Controls.";

    public static string INSTRUCTION_JoyStick = "JoyStick helps you to Move forward and backward, " +
                                                "also you can turn right or left using this.";

    public static string INSTRUCTION_CamControl = "Camera control provide different Camera views.";
    public static string INSTRUCTION_Radar = "Radar shows enemy ships and bases to destroy.";
    public static string INSTRUCTION_Pause = "Pause lets you halt the Game.";
    public static string INSTRUCTION_Timer = "Timer shows the remaining time to complete current mission.";
    public static string INSTRUCTION_Enemies = "It shows Active enemies.";
    public static string INSTRUCTION_Health = "Health Indicator show remaining health.";

    public static string INSTRUCTION_SwitchFire = "Switch fire moves cameras for better Gun focus.";
    public static string INSTRUCTION_SwitchWeapon = "Switch Weapon moves camera for different Weapons.";
    public static string INSTRUCTION_FireThisWeapon = "Fire Weapon, it fires with current selected Weapon.";
    public static InstructionPanelScript getInstructionPanelBehaviour()
    {
        // Expects one object with this tag in the scene; with none, there is no object for the
        // component lookup to run on.
        GameObject instructionPanelLabelObject = GameObject.FindGameObjectWithTag("InstructionPanelLabel");
        InstructionPanelScript instructionPanelLabelBehaviour =
                    instructionPanelLabelObject.GetComponent<InstructionPanelScript>();
        return instructionPanelLabelBehaviour;
    }
}
