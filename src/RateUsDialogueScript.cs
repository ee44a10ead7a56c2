using UnityEngine;

public class RateUsDialogueScript: MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Both buttons share this script; the object name picks the action, and only rateBtn records a
	/// rating.
	/// </summary>
	void OnClick () {
		if (gameObject.name == "laterBtn") { 
			Destroy (GameObject.FindGameObjectWithTag("RateUsMenu"));
		}
		if (gameObject.name == "rateBtn") {
			PlayerPrefManager.UserHasRatedApplication();
			Destroy (GameObject.FindGameObjectWithTag("RateUsMenu"));

		}
	}

}
