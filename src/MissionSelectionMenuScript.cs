/*
 * Drives the mission menu for the current mode. Start chooses the scene to load and removes the
 * lock panels of reachable levels, and each level button's number is parsed from its name.
 */
using UnityEngine;

public class MissionSelectionMenuScript : MonoBehaviour {
	private string modeScene = Constants.DAY_SCENE_IDENTIFIER;
	bool backButtonPressed = false;
	// Use this for initialization
	void Start () {
		if(Constants.CURRENT_MODE_IDENTIFIER == Constants.AFTERNOON_MODE_IDENTIFIER){
			modeScene = Constants.AFTERNOON_SCENE_IDENTIFIER;
		}
		Init();
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.name == "backBtn" && Input.GetKeyDown(KeyCode.Escape) && !backButtonPressed )
		{
			backButtonPressed = true;
			Debug.Log (gameObject.name);
			Instantiate(Resources.Load("Menus/MissionModeSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("MissionSelectionMenu"));
		}
		
		
	}
	private void Init()
	{
		Debug.Log ("current level: "+ PlayerPrefManager.GetLevelNumber());
		int maxLevel = 1;
		// Earlier episodes unlock every level, the furthest one unlocks up to the saved level, and
		// later ones leave only level 1.
		if(Constants.CURRENT_MODE_IDENTIFIER < PlayerPrefManager.GetMaxEP())
		{
			maxLevel = Constants.GAME_MAX_LEVEL;
		}
		else if (Constants.CURRENT_MODE_IDENTIFIER == PlayerPrefManager.GetMaxEP())
		{
			maxLevel = PlayerPrefManager.GetLevelNumber();
		}
		
		
		// Example: in the furthest episode with saved level 4, panels tagged lock_2 to lock_4 are
		// destroyed.
		for (int i = 2; i <= maxLevel; i++ )
		{
			GameObject lockedPanel = GameObject.FindGameObjectWithTag("lock_"+i);
			if(lockedPanel)
			{
				Debug.Log("delete lock " + i);
				Destroy(lockedPanel);
			}
			else 
			{
				Debug.Log("null lock "+  i);
			}
			
		}
	}
	
	void OnClick(){
		if(gameObject.name == "homeBtn"){
			Debug.Log (gameObject.name);
			Instantiate(Resources.Load("Menus/MainMenu"));
			Destroy(GameObject.FindGameObjectWithTag("MissionSelectionMenu"));
		}
		if(gameObject.name == "backBtn"){
			Debug.Log (gameObject.name);
			Instantiate(Resources.Load("Menus/MissionModeSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("MissionSelectionMenu"));
		}
		if(gameObject.name.StartsWith("levelBtn_")){
			// "levelBtn_" is 9 characters, so "levelBtn_7" gives Substring(9) = "7"; a non-numeric
			// suffix makes int.Parse throw.
			loadLevel( int.Parse(gameObject.name.Substring(gameObject.name.IndexOf("levelBtn_")+9)));
		}
		
	}
	
	
	private void loadLevel(int levelNumber){
			if (isUnlocked (levelNumber)) {
				Debug.Log ("level and mode :" + levelNumber + ":" + modeScene);
				Constants.CURRENT_LEVEL = levelNumber;
				Instantiate (Resources.Load ("Menus/LoadingMission"));
				Application.LoadLevel (modeScene);
			}
			Debug.Log (gameObject.name);	
	}

	private bool isUnlocked(int id)
	{
		// Only the furthest episode limits levels; a click on a higher level there is ignored.
		if(Constants.CURRENT_MODE_IDENTIFIER == PlayerPrefManager.GetMaxEP() && id > PlayerPrefManager.GetLevelNumber() )
		{
			return false;
		}
		
		return true;
	}
}
