/*
 * Every button opens the main selection menu and removes the object tagged "ModeMenu"; the day and
 * night buttons set no mode.
 */
using UnityEngine;

public class ModeSelectionMenuScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		if(gameObject.name == "backBtn"){
			Instantiate(Resources.Load("Menus/MainSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("ModeMenu"));
			Debug.Log (gameObject.name);
		}
		if(gameObject.name == "daySelectBtn"){
			Debug.Log (gameObject.name);
			Instantiate(Resources.Load("Menus/MainSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("ModeMenu"));
		}
		if(gameObject.name == "nightSelectBtn"){
			Debug.Log (gameObject.name);
			Instantiate(Resources.Load("Menus/MainSelectionMenu"));
			Destroy(GameObject.FindGameObjectWithTag("ModeMenu"));
		}
		
	}
}
