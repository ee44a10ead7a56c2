using UnityEngine;

/// <summary>
/// The on-screen stick of a HUD: each frame it hands its axes to Constants, to the ship's
/// JoyStickX and JoyStickY, or to JoyStickYGun while a gun camera is active.
/// </summary>
public class JoyStick : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		float x = Input.GetAxis("Horizontal");
		float y = Input.GetAxis("Vertical");
		if (Constants.isGunView) {
			Constants.JoyStickYGun = y;
		} else {
			Constants.JoyStickX = x;
			Constants.JoyStickY = y;
		}

		// In the tutorial's joystick step a moved stick is the input it waits for.
		if (Constants.IS_TUTORIAL && (x != 0 || y != 0)
		    && Constants.TUTORIAL_JoyStick_Instructions.CompareTo(Constants.TUTORIAL_Instructions_Mode) == 0) {
			Constants.IS_TUTORIAL_INPUT_DONE = true;
		}
	}
}
