using UnityEngine;

public class RootScript : MonoBehaviour
{
	/// <summary>
	/// Static, so other scripts reach both HUDs after Start.
	/// </summary>
	public static GameObject HUD_Ship;
	public static GameObject HUD_Fire;


    void Start()
    {
		Debug.Log("RootScript Start called");

		// Instantiate Ship graphic
		Instantiate(Resources.Load("BattleShips/Hamina"));

		// Populate all cameras in cam array in SwitchCameras
		SwitchCameras cameraController = (SwitchCameras)GameObject.Find("Root").GetComponent(typeof(SwitchCameras));
		// Runs after the ship is instantiated, so cameras it brings are included.
		cameraController.populateCamArrays();

		// Instantiate Fire HUD, find Ship HUD and Fire HUD, and disable fire HUD in the scene
		Instantiate(Resources.Load("HUDs/HUD_Fire"));

		HUD_Ship = GameObject.FindGameObjectWithTag("HUD_Ship");
		HUD_Fire = GameObject.FindGameObjectWithTag("HUD_Fire");
		// Must run after the lookups above: FindGameObjectWithTag only finds active objects, so
		// HUD_Fire is cached while still active and hidden afterwards.
		HUD_Fire.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
    }
}
