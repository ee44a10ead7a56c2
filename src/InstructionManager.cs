/*
 * Runs a timed tutorial as a chain of steps. showInstructions starts it, and each step schedules
 * the next with Invoke by method name string, so renaming any step method silently breaks the
 * chain. Each step shows text through the instruction panel and spawns an arrow next to a tagged
 * HUD object. Interactive steps set Constants.TUTORIAL_Instructions_Mode and poll the shared
 * Constants.IS_TUTORIAL_INPUT_DONE flag, rescheduling themselves until it is true, then clear the
 * flag and mode and advance. isSecondFire makes the fire step run twice, first before the weapon
 * switch and then after it, ending in tutorialCompleted.
 */
using UnityEngine;

public class InstructionManager : MonoBehaviour {
	GameObject parent;
	/// <summary>
	/// Resource path of the arrow prefab; it stays null until setParams runs, so initiateArrow
	/// depends on setParams having been called first.
	/// </summary>
	string path;
	/// <summary>
	/// False until the player completes the switch-weapon step; once true, a completed fire step
	/// ends the tutorial instead of going to the switch-weapon step.
	/// </summary>
	bool isSecondFire;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void setParams(){
		parent=GameObject.FindGameObjectWithTag("CamBack");
		path = "HUDs/TutorialArrow";
	}
	
	/// <summary>
	/// setParams runs before the 10 second Invoke, so path is set before the first arrow is
	/// spawned; the fire switch button's collider is disabled so it cannot be tapped early.
	/// </summary>
	public void showInstructions(){
		setHudBtnEnable(false);
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_TutorialIntro);
		setParams();
		Invoke("showJoyStickInstructions",10);
	}
	
	/// <summary>
	/// isLeft false rotates the arrow 180 degrees around y to mirror it. Parenting to refObj's
	/// parent keeps the arrow with that HUD group, then the offsets shift its world position: for
	/// "GameController", xFactor 209 moves x by 209 units and y by -0.64. A missing tag makes
	/// refObj null and throws.
	/// </summary>
	void initiateArrow(string refObjTag,bool isLeft,float xFactor,float yFactor){
		GameObject refObj = GameObject.FindGameObjectWithTag(refObjTag);
		Quaternion rotation;
		if(isLeft)
			rotation = Quaternion.Euler(0,0,0);
		else
			rotation = Quaternion.Euler(0,180,0);
		// The "as GameObject" cast yields null if the loaded asset is not a GameObject.
		GameObject arrow = Instantiate(Resources.Load(path),refObj.transform.position,rotation) as GameObject;
		arrow.transform.parent = refObj.transform.parent;
		arrow.transform.position = new Vector3(arrow.transform.position.x+xFactor, arrow.transform.position.y+yFactor, arrow.transform.position.z);
	}
	
	/// <summary>
	/// Only the FireSwitchBtn collider is toggled; turning off the collider stops taps while
	/// leaving the button visible.
	/// </summary>
	void setHudBtnEnable(bool isEnabled){
		GameObject switchBtn = GameObject.FindGameObjectWithTag("FireSwitchBtn");
		switchBtn.collider.enabled=isEnabled;
	}
	
	void setSwitchWeaponBtnEnable(bool isEnabled){
		GameObject switchBtn = GameObject.FindGameObjectWithTag("SwitchWeaponBtn");
		switchBtn.collider.enabled=isEnabled;
	}
	
	/// <summary>
	/// The flag is checked right after the text is shown, so input given before this step already
	/// counts; otherwise polling starts 10 seconds later.
	/// </summary>
	void showJoyStickInstructions(){
		Constants.TUTORIAL_Instructions_Mode = Constants.TUTORIAL_JoyStick_Instructions;
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_JoyStick);
		initiateArrow("GameController",true,209,-0.64f);
		if(Constants.IS_TUTORIAL_INPUT_DONE){
			Constants.IS_TUTORIAL_INPUT_DONE=false;
			Constants.TUTORIAL_Instructions_Mode = string.Empty;
			Invoke("showCamInstructions",10);
		}
		else{
			initiateArrow("GameController",true,209,-0.64f);
			Invoke("showJoyStickInstructionsArrow",10);
		}
	}
	
	/// <summary>
	/// Polls every 5 seconds until the flag is set; on success the arrow is destroyed and the
	/// camera step follows 2 seconds later.
	/// </summary>
	void showJoyStickInstructionsArrow(){
		GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
		iTween.ScaleBy(arrow, iTween.Hash("x", 0.5f, "y", 0.5f, "z", 0.5f, "time", 1f, "loopType", "loop"));
		if(Constants.IS_TUTORIAL_INPUT_DONE){
			Constants.IS_TUTORIAL_INPUT_DONE=false;
			Constants.TUTORIAL_Instructions_Mode = string.Empty;
			Destroy(arrow);
			Invoke("showCamInstructions",2);
		}
		else{
			Invoke("showJoyStickInstructionsArrow",5);
		}
	}
	
	void showCamInstructions(){
		Constants.TUTORIAL_Instructions_Mode = Constants.TUTORIAL_ShipCam_Instructions;
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_CamControl);
		initiateArrow("PlayerCamBtn",true,0.2f,-0.00f);
		if(Constants.IS_TUTORIAL_INPUT_DONE){
			Constants.IS_TUTORIAL_INPUT_DONE=false;
			Constants.TUTORIAL_Instructions_Mode = string.Empty;
			Invoke("showRadarInstructions",10);
		}
		else{
			initiateArrow("PlayerCamBtn",true,0.2f,-0.00f);
			Invoke("showCamInstructionsArrow",10);
		}
	}
	
	/// <summary>
	/// Unlike the joystick poll, this one checks that an arrow exists and polls every 3 seconds.
	/// </summary>
	void showCamInstructionsArrow(){
		GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
		if(arrow)
			iTween.ScaleBy(arrow, iTween.Hash("x", 0.5f, "y", 0.5f, "z", 0.5f, "time", 1f, "loopType", "loop"));
		if(Constants.IS_TUTORIAL_INPUT_DONE){
			Constants.IS_TUTORIAL_INPUT_DONE=false;
			Constants.TUTORIAL_Instructions_Mode = string.Empty;
			Invoke("showRadarInstructions",1);
		}
		else{
			Invoke("showCamInstructionsArrow",3);
		}
	}
	
	/// <summary>
	/// Radar, timer, health and enemies need no input: each waits a fixed 10 seconds, then moves to
	/// the next, ending at the switch-fire step.
	/// </summary>
	void showRadarInstructions(){
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_Radar);
		initiateArrow("PlayerCamBtn",true,0.25f,-0.48f);
		Invoke("showTimerInstructions",10);
	}
	
	void showPauseInstructions(){
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_Pause);
		initiateArrow("PauseBtn",true,0.2f,-0.00f);
		Invoke("showTimerInstructions",10);
	}
	
	void showTimerInstructions(){
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_Timer);
		// With isLeft false the arrow is mirrored, and the negative xFactor places it to the left
		// of the label.
		initiateArrow("levelTimerLabel",false,-0.24f,-0.02f);
		Invoke("showHealthInstructions",10);
	}
	
	void showHealthInstructions(){
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_Health);
		initiateArrow("BGHealth",false,-0.43f,-0.02f);
		Invoke("showEnemiesInstructions",10);
	}
	
	void showEnemiesInstructions(){
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_Enemies);
		initiateArrow("BGEnemies",false,-0.60f,-0.00f);
		Invoke("showSwitchFireInstructions",10);
	}
	
	void showSwitchFireInstructions(){
		Constants.TUTORIAL_Instructions_Mode = Constants.TUTORIAL_SwitchFireMode_Instructions;
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_SwitchFire);
		initiateArrow("FireSwitchBtn",false,-0.20f,-0.00f);
		if(Constants.IS_TUTORIAL_INPUT_DONE){
			Constants.IS_TUTORIAL_INPUT_DONE=false;
			Constants.TUTORIAL_Instructions_Mode = string.Empty;
			Invoke("showFireWeaponInstructions",10);
		}
		else{
			initiateArrow("FireSwitchBtn",false,-0.20f,-0.00f);
			Invoke("showSwitchFireInstructionsArrow",10);
		}
	}
	
	/// <summary>
	/// The fire switch button is re-enabled only here, in the polling phase, so the player can tap
	/// it once the arrow has appeared; it polls every second.
	/// </summary>
	void showSwitchFireInstructionsArrow(){
		GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
		if(arrow)
			iTween.ScaleBy(arrow, iTween.Hash("x", 0.5f, "y", 0.5f, "z", 0.5f, "time", 1f, "loopType", "loop"));
		setHudBtnEnable(true);
		if(Constants.IS_TUTORIAL_INPUT_DONE){
			Constants.IS_TUTORIAL_INPUT_DONE=false;
			Constants.TUTORIAL_Instructions_Mode = string.Empty;
			Invoke("showFireWeaponInstructions",0);
		}
		else{
			Invoke("showSwitchFireInstructionsArrow",1);
		}
	}
	
	/// <summary>
	/// The switch-weapon button stays disabled on both passes. Only the first pass forces a
	/// fire-mode switch through Hud and disables the fire switch button again.
	/// </summary>
	void showFireWeaponInstructions(){
		setSwitchWeaponBtnEnable(false);
		if(!isSecondFire){
			Hud hud = GameObject.FindGameObjectWithTag("InstructionPanelLabel").GetComponent<Hud>();
			hud.SwitchTheFireMode();
			setHudBtnEnable(false);
		}
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_FireThisWeapon);
		initiateArrow("FireWeaponBtn",false,-0.28f,-0.00f);
		if(Constants.IS_TUTORIAL_INPUT_DONE){
			Constants.IS_TUTORIAL_INPUT_DONE=false;
			if(isSecondFire){
				Invoke("tutorialCompleted",2);
			}
			else{
				Invoke("showSwitchWeaponInstructions",2);
			}
		}
		else{
			initiateArrow("FireWeaponBtn",false,-0.28f,-0.00f);
			Invoke("showFireWeaponInstructionsArrow",10);
		}
	}
	
	void showFireWeaponInstructionsArrow(){
		// The DoFire mode is set here, in the polling method, not in showFireWeaponInstructions,
		// so it takes effect only after the first 10 second wait.
		Constants.TUTORIAL_Instructions_Mode = Constants.TUTORIAL_DoFire_Instructions;
		GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
		if(arrow)
			iTween.ScaleBy(arrow, iTween.Hash("x", 0.5f, "y", 0.5f, "z", 0.5f, "time", 1f, "loopType", "loop"));
		if(Constants.IS_TUTORIAL_INPUT_DONE){
			Constants.IS_TUTORIAL_INPUT_DONE=false;
			Constants.TUTORIAL_Instructions_Mode = string.Empty;
			if(isSecondFire){
				Invoke("tutorialCompleted",0);
			}
			else{
				Invoke("showSwitchWeaponInstructions",0);
			}
		}
		else{
			Invoke("showFireWeaponInstructionsArrow",3);
		}
	}
	
	/// <summary>
	/// Input already done here sets isSecondFire at once, so the next fire step ends the tutorial.
	/// </summary>
	void showSwitchWeaponInstructions(){
		Constants.getInstructionPanelBehaviour().displayInstruction(Constants.INSTRUCTION_SwitchWeapon);
		initiateArrow("SwitchWeaponBtn",false,-0.20f,-0.00f);
		if(Constants.IS_TUTORIAL_INPUT_DONE){
			Constants.IS_TUTORIAL_INPUT_DONE=false;
			isSecondFire=true;
			Invoke("showFireWeaponInstructions",10);
		}
		else{
			initiateArrow("SwitchWeaponBtn",false,-0.20f,-0.00f);
			Invoke("showSwitchWeaponInstructionsArrow",10);
		}
	}
	
	/// <summary>
	/// The switch-weapon button is enabled only while this poll runs and is disabled again when the
	/// flag is seen, before the fire step repeats.
	/// </summary>
	void showSwitchWeaponInstructionsArrow(){
		setSwitchWeaponBtnEnable(true);
		Constants.TUTORIAL_Instructions_Mode = Constants.TUTORIAL_SwitchWeapon_Instructions;
		GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
		if(arrow)
			iTween.ScaleBy(arrow, iTween.Hash("x", 0.5f, "y", 0.5f, "z", 0.5f, "time", 1f, "loopType", "loop"));
		if(Constants.IS_TUTORIAL_INPUT_DONE){
			setSwitchWeaponBtnEnable(false);
			isSecondFire=true;
			Constants.IS_TUTORIAL_INPUT_DONE=false;
			Constants.TUTORIAL_Instructions_Mode = string.Empty;
			Invoke("showFireWeaponInstructions",0);
		}
		else{
			Invoke("showSwitchWeaponInstructionsArrow",3);
		}
	}
	
	/// <summary>
	/// Ends the tutorial: shows the mission complete menu, unlocks the next level, halts the game
	/// and then starts the advertisement coroutine, which runs its waits while the game is halted.
	/// </summary>
	void tutorialCompleted(){
		
				
		Constants.isGunView=false;
		Instantiate(Resources.Load("Menus/MissionCompleteMenu"));
		GameObject.Find("Root").GetComponent<GamePlayManager>().unlockNextLevel();
		GameObject.Find("Root").GetComponent<GamePlayManager>().haltGame(true, true);
		StartCoroutine(LoadMaster.instance.ShowAdvertisement());
	}
}
