using UnityEngine;

/// <summary>
/// One script shared by the buttons of the pause, complete and failed menus; behaviour is chosen by
/// button name.
/// </summary>
public class LevelControllerScript : MonoBehaviour {
	private string modeScene;
	public AudioClip misisonFailSound;
	public AudioClip misisonCompleteSound;
	
	// Use this for initialization
	void Start () {
		
		// Mode 2 plays in the afternoon scene and every other mode in the day scene.
		if(Constants.CURRENT_MODE_IDENTIFIER == Constants.AFTERNOON_MODE_IDENTIFIER){
			modeScene = Constants.AFTERNOON_SCENE_IDENTIFIER;
		}else{
			modeScene = Constants.DAY_SCENE_IDENTIFIER;
		}
		// Only the home button plays the result sound, so the sound is heard once per menu.
		if(gameObject.name == "homeBtn" && gameObject.transform.root.gameObject.name == "MissionFailedMenu(Clone)"){
			audio.PlayOneShot(misisonFailSound);
		}
		if(gameObject.name == "homeBtn" && gameObject.transform.root.gameObject.name == "MissionCompleteMenu(Clone)"){
			audio.PlayOneShot(misisonCompleteSound);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick(){
		if(gameObject.name == "homeBtn"){ //same for failed menu
			Constants.GAME_STATE = Constants.GAME_STATE_NORMAL;
			Application.LoadLevel("MenuScene");
			
		}
		if(gameObject.name == "levelsBtn"){ //same for failed menu
			// GAME_STATE tells MenuManagerScript which menu to open after MenuScene loads:
			// GAME_STATE_MODES opens the mode menu, GAME_STATE_LEVELS the mission menu.
			if(Constants.CURRENT_MODE_IDENTIFIER == Constants.FREE_MODE_IDENTIFIER){
				Constants.GAME_STATE = Constants.GAME_STATE_MODES;
				
			}else{
				Constants.GAME_STATE = Constants.GAME_STATE_LEVELS;
				
			}
			Application.LoadLevel("MenuScene");
			
		}
		if(gameObject.name == "nextBtn"){
			// After the last level the next button returns to the mode menu instead of loading
			// past GAME_MAX_LEVEL.
			if(Constants.CURRENT_LEVEL < Constants.GAME_MAX_LEVEL){
				Constants.CURRENT_LEVEL++;
				Instantiate(Resources.Load("Menus/LoadingMission"));
				Application.LoadLevel(modeScene);
			}else{
				Constants.GAME_STATE = Constants.GAME_STATE_MODES;
				Application.LoadLevel("MenuScene");
			}
			
		}
		if(gameObject.name == "restartBtn"){ //same for failed menu
			Instantiate(Resources.Load("Menus/LoadingMission"));
			Application.LoadLevel(modeScene);
		}
		if(gameObject.name == "resumeBtn"){ 
			Destroy(GameObject.FindGameObjectWithTag("MissionPauseMenu"));
			GameObject.Find("Root").GetComponent<GamePlayManager>().unhaltGame();
			
		}
		
	}
}
