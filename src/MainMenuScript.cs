/*
 * Each menu button carries this script and branches on its own object name. Only play and settings
 * open menus, the Facebook button opens a page, the other buttons just log, and Escape quits.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	if(gameObject.name == "moreGamesBtn"){
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
	
	void OnClick(){
		if(gameObject.name == "playBtn"){
			// Swaps the main menu for the mode menu; settings, by contrast, opens on top without
			// destroying the main menu.
			Instantiate(Resources.Load("Menus/MissionModeSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("MainMenu"));
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "settingsBtn"){
			Debug.Log (gameObject.name);
			Instantiate(Resources.Load("Menus/SettingsMenu"));
		}
		if(gameObject.name == "twitterBtn"){
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "fbBtn"){
			Debug.Log (gameObject.name);
			Application.OpenURL("https://www.facebook.com/ExampleStudio");
		}
		if(gameObject.name == "moreGamesBtn"){
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "removeAdsBtn"){
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "slotBtn"){
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "scratchBtn"){
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "googlePlusBtn"){
				Debug.Log (gameObject.name);
			}

	}
}
