/*
 * Rotates this object about its local Z axis by the gun joystick while gun camera 0 is selected.
 */
using UnityEngine;

public class MoveGuns : MonoBehaviour {
	
	public float gunMoved = 0.0f;
	public float speed = 25.0f;
	
	void start () {
		speed = 25.0f;
	}
	
	void Update () {
		if (SwitchCameras.currentGunCamIndex==0) { 
			gunMoved += Constants.JoyStickYGun;
			if( gunMoved > -90 && gunMoved < 90)
			{
				transform.Rotate (0, 0, Constants.JoyStickYGun);
			}
			else
			{
				// Undoes the step, so the summed turn stays strictly between -90 and 90.
				gunMoved -= Constants.JoyStickYGun;
			}
		}
	}

}
