/*
 * Drives the mode menu. Start hides the lock icons of unlocked episodes, using the highest episode
 * saved through PlayerPrefManager. Mode identifiers are compared with that number, so each mode
 * counts as an episode.
 */
using UnityEngine;

public class MissionModeSelectionMenuScript : MonoBehaviour {
	/// <summary>
	/// Makes the Escape shortcut fire only once for this instance.
	/// </summary>
	bool backButtonPressed = false;
	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.name == "backBtn" && Input.GetKeyDown(KeyCode.Escape) && !backButtonPressed )
		{
			backButtonPressed = true;
			Debug.Log (gameObject.name);
			Instantiate(Resources.Load("Menus/MainMenu"));
			Destroy(GameObject.FindGameObjectWithTag("ModeMenu"));
		}
		
	}
	
	private void Init()
	{
		
		int maxEp = PlayerPrefManager.GetMaxEP();
		// Example: with maxEp 3, lock_2 and lock_3 are hidden. GameObject.Find only returns active
		// objects.
		if(maxEp > 1)
		{
			for (int i = 2; i <= maxEp; i++ )
			{
				GameObject lockObj = GameObject.Find("lock_"+i);
				if(lockObj)
				{
					lockObj.SetActive(false);
				}
			}
		}
		
	}
	
	void OnClick(){
		if(gameObject.name == "homeBtn"){
			Instantiate(Resources.Load("Menus/MainMenu"));
			Destroy(GameObject.FindGameObjectWithTag("ModeMenu"));
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "backBtn"){
			Debug.Log (gameObject.name);
			Instantiate(Resources.Load("Menus/MainMenu"));
			Destroy(GameObject.FindGameObjectWithTag("ModeMenu"));
		}
		if(gameObject.name == "easyBtn"){
			Debug.Log (gameObject.name);
			// Free mode starts at level 0, so LevelManager spawns no enemies, and the day scene
			// loads without a mission menu.
			Constants.CURRENT_MODE_IDENTIFIER = Constants.FREE_MODE_IDENTIFIER;
			Constants.CURRENT_LEVEL = 0;
			Instantiate(Resources.Load("Menus/LoadingMessage"));
			Application.LoadLevel(Constants.DAY_SCENE_IDENTIFIER);
		}
		
		
		if(gameObject.name == "mediumBtn"){
			Debug.Log (gameObject.name);
			Constants.CURRENT_MODE_IDENTIFIER = Constants.DAY_MODE_IDENTIFIER;
			Instantiate(Resources.Load("Menus/MissionSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("ModeMenu"));
		}
		if(gameObject.name == "hardBtn"){
			Debug.Log (gameObject.name);
			// Hard mode opens only once the saved episode reaches the afternoon identifier;
			// otherwise the click does nothing.
			if (isUnlocked(Constants.AFTERNOON_MODE_IDENTIFIER))
			{
				Constants.CURRENT_MODE_IDENTIFIER = Constants.AFTERNOON_MODE_IDENTIFIER;
				Instantiate(Resources.Load("Menus/MissionSelectionMenu"));
				Destroy(GameObject.FindGameObjectWithTag("ModeMenu"));
			}

		}
		
	}
	
	private bool isUnlocked(int id)
	{
		if(id <= PlayerPrefManager.GetMaxEP())
		{
			return true;
		}
		
		return false;
	}
}
