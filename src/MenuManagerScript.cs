using UnityEngine;

public class MenuManagerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Reopens the menu chosen by LevelControllerScript in place of the main menu.
		if(Constants.GAME_STATE == Constants.GAME_STATE_LEVELS){
			Instantiate(Resources.Load("Menus/MissionSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("MainMenu"));
		}
		if(Constants.GAME_STATE == Constants.GAME_STATE_MODES){
			Instantiate(Resources.Load("Menus/MissionModeSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("MainMenu"));
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
