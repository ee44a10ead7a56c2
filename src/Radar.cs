using UnityEngine;

/// <summary>
/// Watches for targets around the player's ship: while an enemy ship or base is within range the
/// fire-switch button pulses (Hud.isInRange), and it stops once none is left (Hud.isOutOfRange).
/// </summary>
public class Radar : MonoBehaviour {
	public float range = 45f;

	private Transform playerShip;
	private bool isTargetInRange = false;

	public void Init () {
		playerShip = GameObject.FindGameObjectWithTag("PlayerShip").transform;
		isTargetInRange = false;
	}

	// Update is called once per frame
	void Update () {
		if (!playerShip)
			return;
		bool inRange = isAnyTargetInRange();
		// Only a change is reported, so the pulse is started or stopped once.
		if (inRange != isTargetInRange) {
			isTargetInRange = inRange;
			GameObject fireSwitchBtn = GameObject.FindGameObjectWithTag("FireSwitchBtn");
			if (fireSwitchBtn) {
				Hud hud = fireSwitchBtn.GetComponent<Hud>();
				if (inRange)
					hud.isInRange();
				else
					hud.isOutOfRange();
			}
		}
	}

	bool isAnyTargetInRange () {
		foreach (string tag in new string[] {"EnemyShip", "Base"}) {
			foreach (GameObject target in GameObject.FindGameObjectsWithTag(tag)) {
				if (Vector3.Distance(playerShip.position, target.transform.position) <= range)
					return true;
			}
		}
		return false;
	}
}
