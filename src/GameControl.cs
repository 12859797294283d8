/*
 * Runs a lane-dodging game in which two player objects slide sideways together while obstacle
 * prefabs, spawned one step at a time from a per-level character string, tween down the screen.
 * BeginGame and SetupLevel load the strings and interval for currentLevelInt and reset the
 * counters; Update moves the players and fires SpawnObstacle on a countdown. Each primary obstacle
 * that finishes its fall reaches obstaclePassed, which updates the remaining-count score and
 * advances or ends the level. EndGame stops every tween and shows the game-over screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {

	public GameObject ObstacleLeftPrefab;
	public GameObject ObstacleRightPrefab;
	public GameObject ObstacleMiddlePrefab;
	public GameObject PlayerLeft;
	public GameObject PlayerRight;
	public float gameInterval;
	public float gameTimer;
	/// <summary>
	/// Counts primary obstacles of the current level that finished falling; it drives both the
	/// score and the level-complete test.
	/// </summary>
	private int obstaclesPassed;
	public GameState gameState;
	private Text ScoreText;
	public Color[] bgColors;
	public AudioClip StartSound;
	public AudioClip EndSound;

	/// <summary>
	/// Players rest at x = ±0.7, y = -3 and may travel out to ±3.2, moving at 10 units per second.
	/// </summary>
	private float PlayerInitialY = -3;
	private float PlayerInitialX = 0.7f;
	private float PlayerExtremeX = 3.2f;
	private float PlayerMoveSpeed = 10;

	public int currentLevelInt;
	/// <summary>
	/// One character per spawn step; its length is also the number of passes the level needs.
	/// </summary>
	public char[] currentLevel;
	private char[] currentCameraCode;
	private char[] currentDirectionCode;
	private int currentStep;

	public String[] levels;
	public String[] cameraCodes;
	public float[] levelGameIntervals;
	public String[] directionCodes;
	public RoadControl roadControl;
	private MenuController mc;

	/// <summary>
	/// Requires a MenuController on the same GameObject whose GameGUI has a child named
	/// "ScoreText".
	/// </summary>
	void Start() {
		mc = GetComponent<MenuController>();
		gameState = GameState.Menu;
		ScoreText = GetComponent<MenuController>().GameGUI.transform.Find("ScoreText").GetComponent<Text>();
	}


	/// <summary>
	/// SetupLevel has to run before DrawScore, because DrawScore reads currentLevel.Length.
	/// </summary>
	public void BeginGame() {
		gameState = GameState.Playing;
		AudioSource.PlayClipAtPoint(StartSound, Camera.main.transform.position);
		GetComponent<AudioSource>().Play();
		SetupLevel ();
		DrawScore();
		roadControl.ResetPosition ();
	}

	void Update () {
		if (gameState != GameState.Playing) return;

		String moveDirection = "None";

		// Keyboard input is read first, and a touch below can override it.
		if (Input.GetKey("a") && Input.GetKey("d")) {
			moveDirection = "Both";
		} else if (Input.GetKey("a") && !Input.GetKey("d")) {
			moveDirection = "Left";
		} else if (!Input.GetKey("a") && Input.GetKey("d")) {
			moveDirection = "Right";
		}
		// One touch steers by screen half; a touch exactly on the midline, or three or more
		// touches, keeps the keyboard result.
		if (Input.touchCount == 1) {
			if (Input.GetTouch (0).position.x < Screen.width / 2f) {
				moveDirection = "Left";
			} else if (Input.GetTouch (0).position.x > Screen.width / 2f) {
				moveDirection = "Right";
			}
		} else if (Input.touchCount == 2) {
			moveDirection = "Both";
		}

		if (moveDirection == "Left") {
			// The pair keeps its 1.4 spacing while sliding: with 0.7 and 3.2 the right player
			// heads to 1.4 - 3.2 = -1.8 and the left one to -3.2.
			PlayerRight.transform.position = Vector3.MoveTowards (PlayerRight.transform.position, new Vector3 (2*PlayerInitialX - PlayerExtremeX, PlayerInitialY, 0), PlayerMoveSpeed * Time.deltaTime);
			PlayerLeft.transform.position = Vector3.MoveTowards (PlayerLeft.transform.position, new Vector3 (-PlayerExtremeX, PlayerInitialY, 0), PlayerMoveSpeed * Time.deltaTime);

		} else if (moveDirection == "Right") {
			PlayerRight.transform.position = Vector3.MoveTowards (PlayerRight.transform.position, new Vector3 (PlayerExtremeX, PlayerInitialY, 0), PlayerMoveSpeed * Time.deltaTime);
			PlayerLeft.transform.position = Vector3.MoveTowards (PlayerLeft.transform.position, new Vector3 (PlayerExtremeX - 2*PlayerInitialX, PlayerInitialY, 0), PlayerMoveSpeed * Time.deltaTime);

		} else if (moveDirection == "Both") {
			// Both spreads the players outward to ±3.2.
			PlayerRight.transform.position = Vector3.MoveTowards (PlayerRight.transform.position, new Vector3 (PlayerExtremeX, PlayerInitialY, 0), PlayerMoveSpeed * Time.deltaTime);
			PlayerLeft.transform.position = Vector3.MoveTowards (PlayerLeft.transform.position, new Vector3 (-PlayerExtremeX, PlayerInitialY, 0), PlayerMoveSpeed * Time.deltaTime);

		} else if (moveDirection == "None") {
			// With no input both drift back to their resting x of ±0.7.
			PlayerRight.transform.position = Vector3.MoveTowards (PlayerRight.transform.position, new Vector3 (PlayerInitialX, PlayerInitialY, 0), PlayerMoveSpeed * Time.deltaTime);
			PlayerLeft.transform.position = Vector3.MoveTowards (PlayerLeft.transform.position, new Vector3 (-PlayerInitialX, PlayerInitialY, 0), PlayerMoveSpeed * Time.deltaTime);

		}

		// When the countdown reaches zero or below, it reloads the full interval, so any overshoot
		// from that frame is dropped.
		if (gameTimer > 0) {
			gameTimer -= Time.deltaTime;
		} else {
			SpawnObstacle ();
			gameTimer = gameInterval;
		}
	}

	/// <summary>
	/// Spawns the obstacles for one step of the level string; once every step has been spawned it
	/// does nothing, and the level only ends through obstaclePassed.
	/// </summary>
	void SpawnObstacle() {
		if (currentStep >= currentLevel.Length) return;

		// F, L and R map to the two-obstacle patterns 3 to 5; J and any other character keep 0, a
		// single middle obstacle at x = 0.
		int side = 0;
		if (currentLevel [currentStep].ToString () == "F")
			side = 3;
		if (currentLevel [currentStep].ToString () == "L")
			side = 4;
		if (currentLevel [currentStep].ToString () == "R") {
			side = 5;
		}
		if (currentLevel [currentStep].ToString () == "J")
			side = 0;


		Vector3 spawnPos = new Vector3(0, 10, 0);
		GameObject obstaclePrefab = ObstacleMiddlePrefab;

		// Each obstacle falls 20 units over three spawn intervals.
		float fallTime = gameInterval * 3;
		if (side == 1) {
			spawnPos += Vector3.left * 3;
			obstaclePrefab = ObstacleLeftPrefab;
		}
		else if (side == 2) {
			spawnPos += Vector3.right * 3;
			obstaclePrefab = ObstacleRightPrefab;
		}
		else if (side == 3) {
			
			// Pattern 3 blocks both outer lanes, x = -3 with a second obstacle at x = 3.
			spawnPos += Vector3.left * 3;
			obstaclePrefab = ObstacleLeftPrefab;

			Vector3 secondSpawnPos = new Vector3 (3, 10, 0);
			GameObject secondObstacle = Instantiate (obstaclePrefab, secondSpawnPos, Quaternion.identity);
			LeanTween.move (secondObstacle, secondSpawnPos + Vector3.down * 20, fallTime).setOnComplete (obstacleClear).setOnCompleteParam (secondObstacle);
		} else if (side == 4) {

			spawnPos += Vector3.left * 3;
			obstaclePrefab = ObstacleLeftPrefab;

			// Pattern 4 blocks left and centre, and pattern 5 below blocks right and centre.
			Vector3 secondSpawnPos = new Vector3 (0, 10, 0);
			GameObject secondObstacle = Instantiate (obstaclePrefab, secondSpawnPos, Quaternion.identity);
			LeanTween.move (secondObstacle, secondSpawnPos + Vector3.down * 20, fallTime).setOnComplete (obstacleClear).setOnCompleteParam (secondObstacle);

		} else if (side == 5) {

			spawnPos += Vector3.right * 3;
			obstaclePrefab = ObstacleRightPrefab;

			Vector3 secondSpawnPos = new Vector3 (0, 10, 0);
			GameObject secondObstacle = Instantiate (obstaclePrefab, secondSpawnPos, Quaternion.identity);
			LeanTween.move (secondObstacle, secondSpawnPos + Vector3.down * 20, fallTime).setOnComplete (obstacleClear).setOnCompleteParam (secondObstacle);
		}


		// Only this primary obstacle reports to obstaclePassed, so each step counts once however
		// many obstacles it spawns.
		GameObject instantiated = Instantiate(obstaclePrefab, spawnPos, Quaternion.identity);
		LeanTween.move (instantiated, spawnPos + Vector3.down * 20, fallTime).setOnComplete (obstaclePassed).setOnCompleteParam (instantiated);

		// The level banner is hidden at the first spawn after two passes have been counted.
		if (obstaclesPassed == 2)
			mc.GameGUI.transform.Find("LevelText").gameObject.SetActive(false);
		currentStep++;
	}


	/// <summary>
	/// Completion callback for the second obstacle of a pattern: it is removed without changing the
	/// score.
	/// </summary>
	private void obstacleClear(object obstacle) {
		Destroy((GameObject)obstacle);
	}

	/// <summary>
	/// Called when an obstacle finishes its fall without being hit; when the count reaches the
	/// level length the next level starts and its number is saved, or after the last level the
	/// game finishes on the level menu.
	/// </summary>
	void obstaclePassed(object obstacle) {
		Destroy((GameObject)obstacle);
		obstaclesPassed ++;
		DrawScore();
		// For example, a level string of length 4 completes on the fourth pass.
		if (obstaclesPassed == currentLevel.Length) {
			currentLevelInt ++;
			PlayerPrefs.SetInt ("CompletedLevel", currentLevelInt);
			// After the last entry in levels, play stops and the level menu opens in place of
			// another SetupLevel.
			if (currentLevelInt == levels.Length) {
				gameState = GameState.Menu;
				GetComponent<AudioSource>().Pause();
				mc.GameGUI.SetActive(false);
				mc.ShowLevelMenu(true);
				return;
			}
			SetupLevel ();
			DrawScore();
		}
	}
		




	/// <summary>
	/// Loads every per-level setting by currentLevelInt, so cameraCodes, directionCodes and
	/// levelGameIntervals need an entry at each index that levels has.
	/// </summary>
	private void SetupLevel() {
		CleanObstacles ();
		// The background fades over 2 seconds, and the colours cycle: level index 5 with 3 colours
		// uses bgColors[2].
		LeanTween.value (Camera.main.gameObject, changeBGColor , Camera.main.backgroundColor, bgColors [currentLevelInt%bgColors.Length], 2);
		mc.GameGUI.transform.Find ("LevelText").GetComponent<Text>().text = "Level " + (currentLevelInt + 1);
		mc.GameGUI.transform.Find("LevelText").gameObject.SetActive(true);
		obstaclesPassed = 0;
		currentStep = 0;
		currentLevel = levels [currentLevelInt].ToCharArray ();
		currentCameraCode = cameraCodes [currentLevelInt].ToCharArray ();
		currentDirectionCode = directionCodes [currentLevelInt].ToCharArray ();
		gameInterval = levelGameIntervals [currentLevelInt];
		// The first spawn of a level comes after 3 seconds rather than one gameInterval.
		gameTimer = 3f;

	}


	/// <summary>
	/// Removes every object tagged "Obstacle" that is still on screen, so a new level starts clear.
	/// </summary>
	private void CleanObstacles() {
		GameObject[] obstacles = GameObject.FindGameObjectsWithTag ("Obstacle");
		foreach (GameObject o in obstacles) {
			Destroy (o);
		}
	}


	private void changeBGColor (Color val) {
		Camera.main.backgroundColor = val;
	}


	/// <summary>
	/// Shows how many passes remain: for a length-4 level after one pass, it shows 3.
	/// </summary>
	private void DrawScore() {
		ScoreText.text = (currentLevel.Length - obstaclesPassed).ToString();
	}



	/// <summary>
	/// The state check makes repeated hits in the same game act only once.
	/// </summary>
	public void EndGame () {
		if (gameState != GameState.GameOver) {
			gameState = GameState.GameOver;
			Debug.Log ("hit");
			// Stopping every tween freezes the falling obstacles and prevents any further
			// obstaclePassed callbacks.
			LeanTween.cancelAll ();
			GetComponent<MenuController> ().ShowGameOver ();
			AudioSource.PlayClipAtPoint(EndSound, Camera.main.transform.position);
			GetComponent<AudioSource>().Pause();
		}
	}
}
