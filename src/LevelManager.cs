/*
 * Sets up each mission from the static Constants.CURRENT_LEVEL. startLevel first fills the static
 * fields with the level's enemy count, level time and spawn-slot list, shows or hides bases, and
 * passes an enemy count to the GamePlayManager on "Root". It then spawns one Enemy1 prefab for
 * each listed slot. The static fields hold state between these two steps, so setLevelParams must
 * run before designThisLevel.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	/// <summary>
	/// In every branch this equals the length of enemyPositions, from 0 up to 6 at level 9.
	/// </summary>
	public static int noOfEnemies;
	/// <summary>
	/// Set from 120 at level 2 up to 1200 at level 9; level 1 and unlisted levels do not assign it,
	/// so it keeps its previous value.
	/// </summary>
	public static float levelTime;
	/// <summary>
	/// Slot numbers that designThisLevel passes one by one to loadEnemyShipAtPosition.
	/// </summary>
	private static int[] enemyPositions ;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Needs a scene with a "Root" object holding GamePlayManager and objects tagged "Base", since
	/// setLevelParams looks both up.
	/// </summary>
	public static void startLevel (){
		setLevelParams();
		designThisLevel();
	}
	
	private static void setLevelParams(){
		// Reset first, so day mode level 1 is the only case that leaves it true.
		Constants.IS_TUTORIAL = false;
		if(Constants.CURRENT_LEVEL == 1){
			noOfEnemies = 0;
			enemyPositions = new int [] {};
			// setActiveBases(0) matches no branch, so in day mode the bases stay as the scene
			// loaded them.
			setActiveBases(0);
			if(Constants.CURRENT_MODE_IDENTIFIER == Constants.DAY_MODE_IDENTIFIER){
				Constants.IS_TUTORIAL = true;
				InstructionManager instructionManager = GameObject.FindGameObjectWithTag("InstructionPanelLabel").GetComponent<InstructionManager>();
				instructionManager.showInstructions();
			}else{
				// Other modes at level 1 get one base and one active enemy but still spawn no
				// ships.
				setActiveBases(1);
				GamePlayManager enemyManager = (GamePlayManager) GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
				enemyManager.setActiveEnemies(1);
			}
		}else if(Constants.CURRENT_LEVEL == 2){
			noOfEnemies = 1;
			levelTime = 120f;
			enemyPositions = new int [] {1};
			setActiveBases(1);
			GamePlayManager enemyManager = (GamePlayManager) GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
			enemyManager.setActiveEnemies(2);
		}else if(Constants.CURRENT_LEVEL == 3){
			noOfEnemies = 2;
			levelTime = 150f;
			enemyPositions = new int [] {1,3};
			setActiveBases(1);
			GamePlayManager enemyManager = (GamePlayManager) GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
			enemyManager.setActiveEnemies(3);
		}else if(Constants.CURRENT_LEVEL == 4){
			noOfEnemies = 3;
			levelTime = 210f;
			enemyPositions = new int [] {1,2,3};
			setActiveBases(2);
			GamePlayManager enemyManager = (GamePlayManager) GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
			enemyManager.setActiveEnemies(5);
		}else if(Constants.CURRENT_LEVEL == 5){
			noOfEnemies = 2;
			levelTime = 300f;
			enemyPositions = new int [] {1,3};
			setActiveBases(1);
			GamePlayManager enemyManager = (GamePlayManager) GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
			enemyManager.setActiveEnemies(3);
		}else if(Constants.CURRENT_LEVEL == 6){
			noOfEnemies = 3;
			levelTime = 360f;
			enemyPositions = new int [] {1,2,3};
			setActiveBases(1);
			GamePlayManager enemyManager = (GamePlayManager) GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
			enemyManager.setActiveEnemies(4);
		}else if(Constants.CURRENT_LEVEL == 7){
			noOfEnemies = 3;
			levelTime = 480f;
			enemyPositions = new int [] {1,2,5};
			setActiveBases(2);
			GamePlayManager enemyManager = (GamePlayManager) GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
			enemyManager.setActiveEnemies(5);
		}else if(Constants.CURRENT_LEVEL == 8){
			noOfEnemies = 5;
			levelTime = 900f;
			enemyPositions = new int [] {1,2,4,5,6};
			setActiveBases(2);
			GamePlayManager enemyManager = (GamePlayManager) GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
			enemyManager.setActiveEnemies(7);
		}else if(Constants.CURRENT_LEVEL == 9){
			noOfEnemies = 6;
			levelTime = 1200f;
			enemyPositions = new int [] {1,3,5,7,9,10};
			setActiveBases(3);
			GamePlayManager enemyManager = (GamePlayManager) GameObject.Find("Root").GetComponent(typeof(GamePlayManager));
			enemyManager.setActiveEnemies(9);
		}else{
			noOfEnemies = 0;
			enemyPositions = new int [] {};
		}
	}

	private static void designThisLevel(){
		// An empty slot list spawns nothing.
		for(int i = 0;i<enemyPositions.Length;i++){
			loadEnemyShipAtPosition(enemyPositions[i]);
		}
	}
	
	/// <summary>
	/// Slots 1 to 10 map to fixed map points; the spawned ship's Follow gets the slot number and
	/// the same point as its spawn, so the prefab must carry a Follow component.
	/// </summary>
	private static void loadEnemyShipAtPosition (int fixedPosition){
		if(fixedPosition == 1){
			GameObject enemyShip = (GameObject)Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(-117f,0.54f,108f),Quaternion.identity);
			enemyShip.GetComponent<Follow>().fixedPosition = 1;
			enemyShip.GetComponent<Follow>().fixedPositionAxis = new Vector3(-117f,0.54f,108f);
		}else if(fixedPosition == 2){
			GameObject enemyShip = (GameObject)Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(-152f,0.55f,31f),Quaternion.identity);
			enemyShip.GetComponent<Follow>().fixedPosition = 2;
			enemyShip.GetComponent<Follow>().fixedPositionAxis = new Vector3(-152f,0.55f,31f);
		}else if(fixedPosition == 3){
			GameObject enemyShip = (GameObject)Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(-37f,0.55f,112f),Quaternion.identity);
			enemyShip.GetComponent<Follow>().fixedPosition = 3;
			enemyShip.GetComponent<Follow>().fixedPositionAxis = new Vector3(-37f,0.55f,112f);
		}else if(fixedPosition == 4){
			GameObject enemyShip = (GameObject)Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(-152f,0.55f,-36f),Quaternion.identity);
			enemyShip.GetComponent<Follow>().fixedPosition = 4;
			enemyShip.GetComponent<Follow>().fixedPositionAxis = new Vector3(-152f,0.55f,-36f);
		}else if(fixedPosition == 5){
			GameObject enemyShip = (GameObject)Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(-60f,0.55f,18f),Quaternion.identity);
			enemyShip.GetComponent<Follow>().fixedPosition = 5;
			enemyShip.GetComponent<Follow>().fixedPositionAxis = new Vector3(-60f,0.55f,18f);
		}else if(fixedPosition == 6){
			GameObject enemyShip = (GameObject)Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(29f,0.55f,129f),Quaternion.identity);
			enemyShip.GetComponent<Follow>().fixedPosition = 6;
			enemyShip.GetComponent<Follow>().fixedPositionAxis = new Vector3(29f,0.55f,129f);
		}else if(fixedPosition == 7){
			GameObject enemyShip = (GameObject)Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(-52f,0.55f,-105f),Quaternion.identity);
			enemyShip.GetComponent<Follow>().fixedPosition = 7;
			enemyShip.GetComponent<Follow>().fixedPositionAxis = new Vector3(-52f,0.55f,-105f);
		}else if(fixedPosition == 8){
			GameObject enemyShip = (GameObject)Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(29f,0.55f,-19f),Quaternion.identity);
			enemyShip.GetComponent<Follow>().fixedPosition = 8;
			enemyShip.GetComponent<Follow>().fixedPositionAxis = new Vector3(29f,0.55f,-19f);
		}else if(fixedPosition == 9){
			GameObject enemyShip = (GameObject)Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(59f,0.55f,-167f),Quaternion.identity);
			enemyShip.GetComponent<Follow>().fixedPosition = 9;
			enemyShip.GetComponent<Follow>().fixedPositionAxis = new Vector3(59f,0.55f,-167f);
		}else if(fixedPosition == 10){
			GameObject enemyShip = (GameObject)Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(82f,0.55f,-153f),Quaternion.identity);
			enemyShip.GetComponent<Follow>().fixedPosition = 10;
			enemyShip.GetComponent<Follow>().fixedPositionAxis = new Vector3(82f,0.55f,-153f);
		}else{
			// An unknown slot still spawns a ship, at a point of its own, without setting Follow's
			// fields.
			Instantiate(Resources.Load("BattleShips/Enemy1"),new Vector3(75f,0.55f,-165f),Quaternion.identity);
		}
	}
	
	private static void setActiveBases(int basesCount){
		// Deactivated objects are not returned and the order is not fixed, so bases are matched by
		// name. This needs at least three active "Base" objects, or indexing bases[2] throws.
		GameObject[] bases = GameObject.FindGameObjectsWithTag("Base");
		// One base: only "Base1" stays active.
		if(basesCount == 1){
			if(bases[0].name.CompareTo("Base1") == 0){
				bases[0].SetActive(true);
				bases[1].SetActive(false);
				bases[2].SetActive(false);
			}else if(bases[1].name.CompareTo("Base1") == 0){
				bases[0].SetActive(false);
				bases[1].SetActive(true);
				bases[2].SetActive(false);
			}else if(bases[2].name.CompareTo("Base1") == 0){
				bases[0].SetActive(false);
				bases[1].SetActive(false);
				bases[2].SetActive(true);
			}
		}
		// Two bases: everything except "Base3" stays active. Each test runs, but only the index
		// holding "Base3" matches.
		if(basesCount == 2){
			if(bases[0].name.CompareTo("Base3") == 0){
				bases[0].SetActive(false);
				bases[1].SetActive(true);
				bases[2].SetActive(true);
			} 
			if(bases[1].name.CompareTo("Base3") == 0){
				bases[0].SetActive(true);
				bases[1].SetActive(false);
				bases[2].SetActive(true);
			} 
			if(bases[2].name.CompareTo("Base3") == 0){
				bases[0].SetActive(true);
				bases[1].SetActive(true);
				bases[2].SetActive(false);
			} 
		}
		// Any count other than 1, 2 or 3 changes nothing.
		if(basesCount == 3){
			bases[0].SetActive(true);
			bases[1].SetActive(true);
			bases[2].SetActive(true);
		}
	}
}
