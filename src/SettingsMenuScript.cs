/*
 * Drives one button of the settings menu and picks its behavior from the GameObject's name, so the
 * same script sits on each button. At start, a music or sound button shows its selected sprite
 * when the flag saved in PlayerPrefManager matches it. Clicking an on or off button saves the flag
 * and restyles both that button and its counterpart, which it finds by name; for music it also
 * mutes or unmutes the SoundManager. The close button, or Escape handled by that button, destroys
 * the object tagged SettingsMenu.
 */
using UnityEngine;

public class SettingsMenuScript : MonoBehaviour {

	private UIImageButton musicOffBtn;
	private UIImageButton musicOnBtn;
	private UIImageButton soundOffBtn;
	private UIImageButton soundOnBtn;
	/// <summary>
	/// Keeps a later Escape press from trying to destroy the menu a second time.
	/// </summary>
	bool backButtonPressed;

	// Use this for initialization
	void Start () {
		if (gameObject.name == "musicOffBtn") {
			musicOffBtn = gameObject.GetComponent<UIImageButton>();
			if (!PlayerPrefManager.IsMusicEnabled()) {
				Debug.Log ("Music Disabled");
				// The second argument is null, so only this button is restyled here; its
				// counterpart handles itself in its own Start.
				showButtonOffState (musicOffBtn, null);
			}
		}
		if (gameObject.name == "musicOnBtn") {
			musicOnBtn = gameObject.GetComponent<UIImageButton>();
			if (PlayerPrefManager.IsMusicEnabled()) {
				Debug.Log ("Music Enabled");
				showButtonOnState (musicOnBtn, null);
			}
		}
		if (gameObject.name == "soundOffBtn") {
			soundOffBtn = gameObject.GetComponent<UIImageButton>();
			if (!PlayerPrefManager.IsSoundEnabled()) {
				Debug.Log ("Sound Disabled");
				showButtonOffState (soundOffBtn, null);
			}
		}
		if (gameObject.name == "soundOnBtn") {
			soundOnBtn = gameObject.GetComponent<UIImageButton>();
			if (PlayerPrefManager.IsSoundEnabled()) {
				Debug.Log ("Sound Enabled");
				showButtonOnState(soundOnBtn,null);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.name == "closeBtn") {
			if (Input.GetKeyDown (KeyCode.Escape) && !backButtonPressed) {
				backButtonPressed = true;
				Debug.Log (gameObject.name);
				Destroy(GameObject.FindGameObjectWithTag("SettingsMenu"));
			}
		}

	}
	
	void OnClick () {
		if (gameObject.name == "achievementBtn") { 
			Debug.Log (gameObject.name);
		}
		if (gameObject.name == "closeBtn") {
			Destroy(GameObject.FindGameObjectWithTag("SettingsMenu"));
			Debug.Log (gameObject.name);

		}
		if (gameObject.name == "musicOffBtn") {
			Debug.Log (gameObject.name);
			PlayerPrefManager.SetMusicEnabled(false);
			GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>().muteSound();
			// The off button gets the selected off sprite and musicOnBtn gets the unselected on
			// sprite, so only one of the pair looks chosen.
			showButtonOffState(gameObject.GetComponent<UIImageButton>(),GameObject.Find("musicOnBtn").GetComponent<UIImageButton>());
		}
		if (gameObject.name == "musicOnBtn") {
			Debug.Log (gameObject.name);
			PlayerPrefManager.SetMusicEnabled(true);
			GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>().UnmuteSound();
			showButtonOnState(gameObject.GetComponent<UIImageButton>(),GameObject.Find("musicOffBtn").GetComponent<UIImageButton>());
		}
		if (gameObject.name == "soundOffBtn") {
			Debug.Log (gameObject.name);
			// Sound only saves the flag and, unlike music, makes no SoundManager call.
			PlayerPrefManager.SetSoundEnabled(false);
			showButtonOffState(gameObject.GetComponent<UIImageButton>(),GameObject.Find("soundOnBtn").GetComponent<UIImageButton>());
		}
		if (gameObject.name == "soundOnBtn") {
			Debug.Log (gameObject.name);
			PlayerPrefManager.SetSoundEnabled(true);
			showButtonOnState(gameObject.GetComponent<UIImageButton>(),GameObject.Find("soundOffBtn").GetComponent<UIImageButton>());
		}
	}

	/// <summary>
	/// Sets the hover and normal sprites along with the one shown now, so both states of the button
	/// display the same image; a null or destroyed button is skipped.
	/// </summary>
	void showButtonOffState(UIImageButton imageBtn1,UIImageButton imageBtn2) {
		if (imageBtn1) {
			imageBtn1.hoverSprite = "off-selected";
			imageBtn1.normalSprite = "off-selected";
			imageBtn1.target.spriteName="off-selected";
		}
		if (imageBtn2) {
			imageBtn2.hoverSprite = "on-unselected";
			imageBtn2.normalSprite = "on-unselected";
			imageBtn2.target.spriteName="on-unselected";
		}
	}
	void showButtonOnState(UIImageButton imageBtn1,UIImageButton imageBtn2) {
		if (imageBtn1) {
			imageBtn1.hoverSprite = "on-selected";
			imageBtn1.normalSprite = "on-selected";
			imageBtn1.target.spriteName="on-selected";
		}
		if (imageBtn2) {
			imageBtn2.hoverSprite = "off-unselected";
			imageBtn2.normalSprite = "off-unselected";
			imageBtn2.target.spriteName="off-unselected";
		}
	}
}
