/*
 * Turns this object about local Z by the gun joystick, but only while gun camera 1 is selected.
 */
using UnityEngine;

public class MoveMissileGun : MonoBehaviour {


	public float gunMoved = 0.0f;
	public float speed = 25.0f;
	
	void start () {
		speed = 25.0f;
	}
	
	void Update () {

		if (SwitchCameras.currentGunCamIndex==1) {
			gunMoved += Constants.JoyStickYGun;

			if( gunMoved > -90 && gunMoved < 90)
			{
				transform.Rotate (0, 0, Constants.JoyStickYGun);
			}
			else
			{
				// Undoes the step, keeping the total inside -90 to 90.
				gunMoved -= Constants.JoyStickYGun;
			}
		}
	}
}
