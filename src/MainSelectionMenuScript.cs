/*
 * One shared click handler for the main selection menu buttons, branching on the clicked object's
 * name.
 */
using UnityEngine;

public class MainSelectionMenuScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		if(gameObject.name == "achievementsBtn"){
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "backBtn"){
			// Back reloads MenuScene instead of swapping prefabs.
			Application.LoadLevel("MenuScene");
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "missionBtn"){
			Debug.Log (gameObject.name);
			// These buttons load from "Menus_New" and replace the object tagged
			// "MainSelectionMenu".
			Instantiate(Resources.Load("Menus_New/MissionModeSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("MainSelectionMenu"));
		}
		if(gameObject.name == "leaderBoardBtn"){
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "planesBtn"){
			Debug.Log (gameObject.name);
			Instantiate(Resources.Load("Menus_New/PlaneSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("MainSelectionMenu"));
		}
		if(gameObject.name == "settingsBtn"){
			Debug.Log (gameObject.name);
			Instantiate(Resources.Load("Menus_New/SettingsMenu"));
			Destroy(GameObject.FindGameObjectWithTag("MainSelectionMenu"));
		}
		if(gameObject.name == "startBtn"){
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "storeBtn"){
			Debug.Log (gameObject.name);
		}
	}
}
