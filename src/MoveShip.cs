using UnityEngine;
using System.Collections;

public class MoveShip : MonoBehaviour
{
	UISprite healthBox;
	float ReadyTime = 0.0f;
	
	public float speed = 0.0f; // The speed of the object
	public float heading = 0.0f; // bearing in degrees of the object
	
	public float rudder = 0.0f; // the angle that the vessel is turning through
	
	public int Health = 100;
	private ParticleRenderer particleRenderer;
	private ParticleAnimator particleAnimator;
	
	float elapsed;

	
	public float acceleration = 1.0f; // the rate at which speed Constants.JoyStickY takes effect
	public float maxspeed = 2.0f; // the maximum speed the game object will move per unit
	public float minspeed = -0.5f; // the minimum speed the game object will move per unit
	public float rudderDelta = 2.0f; // how quickly the rudder will change on Constants.JoyStickX
	public float maxRudder = 6.0f; // the limit on the rudder angle
	float seaLevel =0f; // the level of the sea. roughly zero.
	public float bob = 0.00001f; // how much we bob up and down.
	public float bobFrequency = 0.2f; // how quickly we bob left and right.
	
	bool isAlive = true;
	bool rudderControl;
	float rudderAngle = 0.0f;
	
	void start () {
		speed = 0.0f;
	}

	/// <summary>
	/// Square root that keeps the sign, e.g. -4 gives -2. Turning is scaled by it, so a stopped
	/// ship cannot turn and reversing turns the other way.
	/// </summary>
	float signedSqrt (float x)
	{
		float answer = Mathf.Sqrt(Mathf.Abs(x));
		if (x < 0)
			return -answer;
		return answer;
	}
	
	void Update () 
	{
		ReadyTime += Time.deltaTime; // for cannon fire
		

		elapsed += Time.deltaTime;
		// Sine bob around the height captured in Awake. With bobFrequency 0.2, one cycle takes 5
		// seconds and the height moves bob/2 either side.
		float newY = seaLevel  + (bob * Mathf.Sin (elapsed * bobFrequency * 2 * Mathf.PI))/2f;
		
		transform.position = new Vector3(transform.position.x,
		                                                newY,
		                                                transform.position.z);

		// The rudder builds up from stick input and is clamped to plus or minus maxRudder (6 by
		// default).
		rudder += Constants.JoyStickX * rudderDelta * Time.deltaTime;
		if (rudder > maxRudder)
			rudder = maxRudder;
		else if (rudder < -maxRudder)
			rudder = -maxRudder;

		

		// With no sideways input, the rudder drifts toward zero at 1 per second and speed at 0.1
		// per second.
		if(Constants.JoyStickX == 0){
			resetRudder();
			resetSpeed();
		}
	
		
		// given the current angle, calculate the heading
		
		

		heading = (heading + rudder * Time.deltaTime * signedSqrt (speed))% 360f;
		
		// Yaw is the heading plus 180, e.g. heading 10 gives 190. The roll below is the negated
		// rudder.
		float angle = heading + 180;
		transform.eulerAngles=new Vector3(transform.eulerAngles.x, angle,transform.eulerAngles.z);

		
		angle=-rudder;
		transform.eulerAngles=new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,angle);
		// Speed changes after the heading update, so turning uses last frame's speed. It is
		// clamped to minspeed..maxspeed (-0.5..2 by default) and moves the ship along its own
		// forward axis.
		speed += Constants.JoyStickY * acceleration * Time.deltaTime;
		
		if (speed > maxspeed) 
			speed = maxspeed;
		else if (speed < minspeed) 
			speed = minspeed;
		
		// transform the game object by the speed input in the object's node space
			transform.Translate (0, 0, speed * Time.deltaTime);

	}
	
	void resetRudder()
	{
		if(rudder > 0){ // if it is swinging to the left, bring it back to neutral
			rudder -= Time.deltaTime;
		}else if(rudder < 0){ // if it is swinging to the right, bring it back to neutral
			rudder += Time.deltaTime;
		}
	}

	void resetSpeed()
	{
		if(speed > 0){ // if it is moving forward, try to slow it.
			speed -= Time.deltaTime * 0.1f;
		}else if(speed < 0){ // if it is moving backwards, try to slow it.
			speed += Time.deltaTime * 0.1f;
		}
	}

	void FixedUpdate()
	{
		// Width is 165 at full health, e.g. Health 40 gives 66. The math is integer, so it
		// truncates.
		healthBox.transform.localScale = new Vector3((165 * Health)/100,healthBox.transform.localScale.y);
	}
	
	void Awake()
	{
		healthBox = GameObject.FindWithTag("healthBox").GetComponent<UISprite>();
		healthBox.transform.localScale = new Vector3(162,healthBox.transform.localScale.y);
		particleAnimator = transform.Find("fire/large flames").GetComponent<ParticleAnimator>();
		particleRenderer = transform.Find("fire/large flames").GetComponent<ParticleRenderer>();
		particleRenderer.enabled = false;
		// Sea level is the starting height, so bobbing centres on where the ship was placed.
		seaLevel = transform.position.y;
		rudderControl = GameObject.Find ("rudderControl");
	}
	
	//returns speed of ship when base.getSpeed() is called
	public float getSpeed(){
		return speed;
	}
	
	//when the ship collides with a target
	void OnCollisionEnter(Collision Target){
		string name = Target.collider.name;
		
		
		// Water contact is ignored. A bullet costs 1 health and a missile 10. Enemy1 or any other
		// object destroys the ship at once, and any other object also stops it.
		if(name.CompareTo("WaterSurface") != 0) {
			if(name.CompareTo ("Bullet") == 0) {
				GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>().hitShipSound();
				Health -= 1;
			}
			else if(name.CompareTo("Missile") == 0){
				GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>().hitShipSound();
					
				Health -= 10;
			}
			else if (name.CompareTo("Enemy1")==0){
				Health=0;
			}
			else{
				speed = 0.0f;
				Health = 0;
			}
			showDamage ();
			// isAlive makes missionFailed run only once, even if more hits arrive after health
			// reaches zero. Health is held at 0 for the bar.
			if (Health <= 0 && isAlive) {
				isAlive = false;
				Health = 0;
				missionFailed ();
			}
		}
	}
	
	//called when player presses trigger with the gun arrows on the screen
	public void doFire(){
		// ReadyTime is shared by both weapons. The machine gun fires once any time has passed, the
		// missile needs more than 1.5 s, and either shot resets the wait for both.
		if (SwitchCameras.currentGunCamIndex==0 && ReadyTime > 0) { //for machine gun
			
			Transform bulletNozzle = GameObject.FindGameObjectWithTag("BulletNozzle").transform;
			GameObject BulletInstance =  Instantiate (Resources.Load ("FiresAndDamage/Bullet"),bulletNozzle.position, bulletNozzle.rotation) as GameObject;
			BulletInstance.transform.parent = bulletNozzle;
			StartCoroutine(sparkIt(bulletNozzle));
			// Shots travel along the nozzle's local up axis: bullets at 15 units per second,
			// missiles at 20.
			BulletInstance.rigidbody.velocity = bulletNozzle.TransformDirection( Vector3.up * 15);

			//second gun
			Transform bulletNozzle2 = GameObject.FindGameObjectWithTag("BulletNozzle2").transform;
			GameObject BulletInstance2 =  Instantiate (Resources.Load ("FiresAndDamage/Bullet"),bulletNozzle2.position, bulletNozzle2.rotation) as GameObject;
			BulletInstance2.transform.parent = bulletNozzle2;
			BulletInstance2.rigidbody.velocity = bulletNozzle2.TransformDirection( Vector3.up * 15);

			
			ReadyTime = 0.0f;
			GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>().gunFireSound(); 
		}

		if (SwitchCameras.currentGunCamIndex==1 && ReadyTime > 1.5f) { //for missile
		
			Transform missileNozzle = GameObject.FindGameObjectWithTag("MissileNozzle").transform;
			GameObject MissileInstance =  Instantiate (Resources.Load ("FiresAndDamage/Missile"),missileNozzle.position, missileNozzle.rotation) as GameObject;
			MissileInstance.transform.parent = missileNozzle;
			StartCoroutine(sparkItMissile(missileNozzle));
			MissileInstance.rigidbody.velocity = missileNozzle.TransformDirection( Vector3.up * 20);
			ReadyTime = 0.0f;
			GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>().missileFireSound();
		}
		
	} 
	
	//method to display flames when ship is taking damage
	void showDamage(){
		if(!particleRenderer.enabled){
			particleRenderer.enabled = true;
			}
		particleAnimator.sizeGrow = (Health / 100f) * -1;
		if(speed < 0)
			particleAnimator.force=new Vector3(speed * 5,3,speed * 5);
			else
			particleAnimator.force=new Vector3(speed * 5,3,-speed * 5);
			
	}
	
	
	//called when the ship has been destroyed
	void missionFailed(){
		Constants.isGunView = false;
		Vector3 pos = transform.position;
		pos.y = pos.y - 1.0f;
		Instantiate (Resources.Load ("FiresAndDamage/SmallExplosion"),pos,transform.rotation);
		GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>().crashShipSound();
			// Explosion now, fail menu after 2 s, and the game halted 4 s after that, 6 s in all.
			Invoke ("showFailMenu",2f);
	}
	
	void showFailMenu(){
			StartCoroutine (LoadMaster.instance.ShowAdvertisement ());
		GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>().missionFailSound();
			GameObject.Find ("Root").GetComponent<GamePlayManager> ().GetComponent<Radar> ().enabled = false;
			GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>().muteSound();
			GameObject gameFailed = Instantiate (Resources.Load ("Menus/MissionFailedMenu")) as GameObject;
			iTween.ScaleBy (gameFailed, iTween.Hash ("x", 1.3f, "y", 1.3f, "z", 1.3f, "time", 5.0f));

		Invoke ("callHaltGame",4f);
	}
	
	void callHaltGame(){
		GameObject.Find ("Root").GetComponent<GamePlayManager> ().haltGame(true, false);
	}
	
	/// <summary>
	/// Re-fetches the health bar. Call this after the HUD is swapped, or the old bar keeps being
	/// scaled.
	/// </summary>
	public void switchHud(){
		healthBox = GameObject.FindWithTag("healthBox").GetComponent<UISprite>();
	}
	
	/// <summary>
	/// The spark is parented to the nozzle so it follows the gun, and it is destroyed after about
	/// 0.1 s.
	/// </summary>
	private IEnumerator sparkIt(Transform bulletNozzlePosition) {
		GameObject gunSpark = Instantiate(Resources.Load ("FiresAndDamage/GunSpark"),bulletNozzlePosition.position,bulletNozzlePosition.rotation) as GameObject;
		gunSpark.transform.parent = bulletNozzlePosition;
		yield return StartCoroutine(showSpark(0.1f));
		Destroy (gunSpark);
	}
	
	
	private IEnumerator sparkItMissile(Transform bulletNozzlePosition) {
		GameObject gunSpark = Instantiate(Resources.Load ("FiresAndDamage/MissileSpark"),bulletNozzlePosition.position,bulletNozzlePosition.rotation) as GameObject;
		gunSpark.transform.parent = bulletNozzlePosition;
		yield return StartCoroutine(showSpark(0.1f));
		Destroy (gunSpark);
	}
	
	/// <summary>
	/// Each frame adds deltaTime/time, so the wait ends after about time seconds whatever the frame
	/// rate.
	/// </summary>
	private IEnumerator showSpark(float time){ // waits for the given time, one frame at a time
		float i= 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f){
			i += Time.deltaTime * rate;
			yield return null;
		}
	}
}
