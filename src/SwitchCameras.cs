/*
 * Looks up the tagged back, bullet and missile cameras, then on each switchCamera call either
 * alternates between the two gun cameras or spins the back camera around the ship reference point.
 * populateCamArrays must run first, because it fills the arrays and the pivot. The static indices
 * and Constants.shouldChangeCamType decide whether a call advances to the next camera.
 */
using UnityEngine;
using System.Collections;

public class SwitchCameras : MonoBehaviour {

	public static int currentCamIndex = 0;

	public static int currentGunCamIndex = 0;

	Camera[] camerasArr; 
	Camera[] gunCamArr;



	
	Camera currentCamera;

	bool isCamRotating = false;
	bool shouldRotateCam = false;

	Transform shipCamRef;

	float ReadyTime = 0.0f;
	// Use this for initialization
	void Start () {
		

	}

	// Update is called once per frame
	void Update () {
		// Seconds since the last timed spin, which switchShipCam needs to exceed one.
		ReadyTime += Time.deltaTime;
	}

	public void populateCamArrays()
	{
		shipCamRef = GameObject.FindGameObjectWithTag ("ShipCamRef").transform;
		camerasArr = new Camera[4]; 
		currentCamera = GameObject.FindGameObjectWithTag ("CamBack").camera;

		camerasArr[0] = currentCamera;
		gunCamArr = new Camera[2]; 
		currentCamera = GameObject.FindGameObjectWithTag ("CamBullet").camera;
		gunCamArr[0] = currentCamera;

		currentCamera = GameObject.FindGameObjectWithTag ("CamMissile").camera;
		gunCamArr[1] = currentCamera;


	

		// While this is set, switchGunCam keeps the current index and switchShipCam skips its
		// timed branch.
		Constants.shouldChangeCamType = true;

		this.switchCamera ();
	}

	public void switchCamera()
	{
		if (Constants.isGunView) {
			switchGunCam();
		} else {
			disableAllGunCameras();
			switchShipCam ();
		}
	}

	void switchShipCam()
	{
		// The first call, while shouldRotateCam is still false, always runs the opening spin.
		// Later calls spin only when the type flag is clear and more than a second has passed.
		if(!Constants.shouldChangeCamType && shouldRotateCam && ReadyTime > 1.0f)
		{
			this.StartCoroutine (moveIt());
			ReadyTime = 0.0f;
		}
		else if(!shouldRotateCam)
		{
			// moveIt reads shouldRotateCam inside StartCoroutine, before it is set true below, so
			// this picks the opening animation.
			this.StartCoroutine (moveIt());
		}

		shouldRotateCam = true;

	}

	void switchGunCam()
	{
		if(!Constants.shouldChangeCamType)
		{
			currentGunCamIndex++;
			// With two gun cameras the index alternates 0, 1, 0.
			currentGunCamIndex %= gunCamArr.Length; 
		}

		GameObject crossAir = GameObject.FindGameObjectWithTag ("Cross-air");
		if(crossAir)
		{

			if(currentGunCamIndex == 0)
			{
				crossAir.transform.localPosition = new Vector3(-9, 57, crossAir.transform.localPosition.z);
			}
			else
			{
				crossAir.transform.localPosition = new Vector3(1, 0, crossAir.transform.localPosition.z);
			}
		}

		for (int i = 0; i < gunCamArr.Length; i++) {

			if(i == currentGunCamIndex)
			{
				gunCamArr[i].enabled = true;
			}
			else
			{
				gunCamArr[i].enabled = false;
			}
		}
	}

	void disableAllShipCameras()
	{
		for (int i = 0; i < camerasArr.Length; i++) {
			camerasArr[i].enabled = false;			
		}
	}

	void disableAllGunCameras()
	{
		for (int i = 0; i < gunCamArr.Length; i++) {
			gunCamArr[i].enabled = false;			
		}
	}


	void rotateShipCam()
	{
		Transform player = GameObject.FindGameObjectWithTag ("PlayerShip").transform;
		camerasArr [currentCamIndex].transform.LookAt (player);


		Debug.Log ("called Switch it.");
	}

	void SwitchShipCamLate(){
		if(!Constants.shouldChangeCamType)
		{
			currentCamIndex++;
			currentCamIndex %= camerasArr.Length; 
		}


		for (int i = 0; i < camerasArr.Length; i++) {
		
			if(i == currentCamIndex)
			{
				camerasArr[i].enabled = true;
			}
			else
			{
				camerasArr[i].enabled = false;
			}
		}
	}

	IEnumerator moveIt(){
	
		if (shouldRotateCam) {
			yield return StartCoroutine (MoveObject(1.0f));
		} else {
			yield return StartCoroutine (MoveObjectAtStart(1.0f));
		}


	}

	IEnumerator MoveObject(float time)
	{
		int i=0;
		while (i <30) {
			// Thirty frames of 3 degrees turn the back camera 90 degrees about the vertical axis
			// through shipCamRef.
			camerasArr [0].transform.RotateAround (shipCamRef.transform.position, Vector3.up, 3);
			yield return null;
			i++;
		}
	}
	IEnumerator MoveObjectAtStart(float time)
	{
		// A 180-degree jump plus 90 steps of 2 degrees makes a full 360-degree turn, ending where
		// it began.
		camerasArr [0].transform.RotateAround (shipCamRef.transform.position, Vector3.up, 180);
		int i=0;
		while (i <90) {
			camerasArr [0].transform.RotateAround (shipCamRef.transform.position, Vector3.up, 2);
			yield return null;
			i++;
		}
	}

}
