using UnityEngine;

public class Close : MonoBehaviour {
	public GameObject dialogRef;

	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Destroys the referenced dialog only when this is the exit button and the reference is set.
	/// </summary>
	void OnClick(){
		if(gameObject.name == "exitBtn" && dialogRef){
			Destroy(dialogRef);
		}
	}
}
