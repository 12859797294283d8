/*
 * Runs the level flow of a colour-switching platformer: it builds one level-select panel per entry
 * in levels, switches between the main menu, level select and in-game GUI, and starts, restarts
 * and finishes levels. The player script reports deaths through EndGame and the goal through
 * CompleteLevel, and records checkpoints by writing resetPoint. EndGame waits and then calls
 * BeginGame, which respawns at resetPoint or at the level start. Progress is kept in PlayerPrefs
 * keys suffixed with the 1-based level number (best and last time, orbs, cubes, no-switch flag),
 * plus LevelUnlock, and SetLevelText reads them back onto the panels. gameState gates the run
 * timer here and player input in SFPlayerControl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SFGameController : MonoBehaviour {
	/// <summary>
	/// Found in Start; the player object is kept inactive whenever no level is being played.
	/// </summary>
	SFPlayerControl pc;
	public GameObject[] levels;
	public GameObject deathEffectPrefab;
	public GameObject blinder1, blinder2;
	public GameObject mainMenuGUI, levelSelectGUI, gameGUI;
	public GameObject levelPanelPrefab;
	/// <summary>
	/// Counts up only while playing and is reset only by PlayGame, so deaths and respawns within a
	/// level keep adding to the same time.
	/// </summary>
	float runTimer = 0f;
	Text runTimerGUI;
	/// <summary>
	/// Name of the last checkpoint trigger touched; empty means spawn at the level's StartPosition.
	/// Its character at index 6 is parsed as the colour to respawn with.
	/// </summary>
	public string resetPoint;

	public SFGameState gameState;
	/// <summary>
	/// 1-based index into levels, also used as the suffix of the PlayerPrefs keys.
	/// </summary>
	int level = 1;

	void Awake () {
		Application.targetFrameRate = 60;
	}

	// Use this for initialization
	void Start () {
		runTimerGUI = gameGUI.transform.Find("Time").GetComponent<Text>();
		pc = FindObjectOfType<SFPlayerControl>();
		// Resume at the highest unlocked level; the single decrement pulls it back when the stored
		// value runs one past the end, e.g. 5 levels and LevelUnlock 6 gives level 5.
		level = PlayerPrefs.GetInt("LevelUnlock", 1);
		if(level > levels.Length)
			level--;

		// Everything starts hidden; Launch shows the main menu after a short delay.
		pc.gameObject.SetActive(false);
		gameGUI.SetActive(false);
		levelSelectGUI.SetActive(false);
		mainMenuGUI.SetActive(false);

		GameObject levelSelectContent = levelSelectGUI.transform.Find("Scroll View/Viewport/Content").gameObject;
		// Content is 400 units wide per level so the scroll view can reach every panel.
		levelSelectContent.GetComponent<RectTransform>().sizeDelta = new Vector2(levels.Length*400, levelSelectContent.GetComponent<RectTransform>().sizeDelta.y);
		int i = 0;
		foreach(GameObject levelRoot in levels) {
			GameObject newPanel = Instantiate(levelPanelPrefab, Vector3.zero, Quaternion.identity);
			newPanel.transform.parent = levelSelectContent.transform;
			newPanel.GetComponent<RectTransform>().localScale = Vector3.one;
			// Panels are spaced 400 apart and centred on zero: with 3 levels, i = 0, 1, 2 gives x
			// = -600 - 200 + 0 + 400 = -400, then 0, then 400.
			newPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-levels.Length*400/2 - 200 + i*400 + 400, 5);
			newPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(380, 780);
			// Copied inside the loop so each button closure keeps its own level number rather than
			// sharing i.
			int levelNumber = i+1;
			newPanel.transform.Find("Play").GetComponent<Button>().onClick.AddListener(() => {PlayGame(levelNumber);});
			newPanel.transform.Find("Replay").GetComponent<Button>().onClick.AddListener(() => {PlayGame(levelNumber);});
			newPanel.transform.Find("OK").GetComponent<Button>().onClick.AddListener(() => {NextLevel();});

			i++;
		}
		SetLevelText(false);

		gameState = SFGameState.menu;
		StartCoroutine("Launch");
	}

	/// <summary>
	/// Leaves the launch screen up for half a second, then swaps it for the main menu, a sibling
	/// under the same parent.
	/// </summary>
	IEnumerator Launch() {
		yield return new WaitForSeconds(0.5f);

		mainMenuGUI.SetActive(true);
		mainMenuGUI.transform.parent.Find("LaunchScreen").gameObject.SetActive(false);
	}

	void NextLevel() {
		// Wired to each panel's OK button, which only shows after an unlock; refreshing the panels
		// hides Replay and OK again and shows Play on the new level.
		level++;

		SetLevelText(false);
		GameObject levelSelectContent = levelSelectGUI.transform.Find("Scroll View/Viewport/Content").gameObject;
		// Snap the scroll content back to its first-panel position, then slide it 400 units left
		// per level after the first, matching the panel spacing; level 3 ends 800 units left.
		levelSelectContent.GetComponent<RectTransform>().anchoredPosition = new Vector3(-640, 400f, 0);
		if(level != 1) {
			LeanTween.moveLocal(levelSelectContent, levelSelectContent.transform.localPosition + Vector3.left*400*(level-1) , 0.7f);
		}
	}

	/// <summary>
	/// Panels are matched to levels by child order under Content, numbered from 1. Buttons are
	/// shown or hidden by scaling to one or zero rather than deactivating. With completed set, only
	/// the current level's panel gets Replay and OK; every other panel shows Play, or Lock when its
	/// number is above LevelUnlock.
	/// </summary>
	void SetLevelText(bool completed) {
		int i = 1;
		foreach(Transform trans in levelSelectGUI.transform.Find("Scroll View/Viewport/Content"))
		{
			trans.Find("Level").GetComponent<Text>().text = "Level " + i;
			trans.Find("Best Time").GetComponent<Text>().text = "Best Time: " + PlayerPrefs.GetFloat("LevelTime"+i).ToString("0.00");
			trans.Find("Last Time").GetComponent<Text>().text = "Last Time: " + PlayerPrefs.GetFloat("LevelLastTime"+i).ToString("0.00");
			trans.Find("Orbs").GetComponent<Text>().text = "Orbs: " + PlayerPrefs.GetInt("LevelOrbs"+i) + "/" + OrbCount(i);
			trans.Find("Cubes").GetComponent<Text>().text = "Cubes: " + PlayerPrefs.GetInt("LevelCubes"+i) + "/" + CubeCount(i);
			string noswitch = PlayerPrefs.GetInt("LevelNoSwitch"+i) == 1 ? "Complete" : "Incomplete";
			trans.Find("No Switch").GetComponent<Text>().text = "No switches: " + noswitch;
			if(completed && i == level) {
				trans.Find("Replay").localScale = Vector3.one;
				trans.Find("OK").localScale = Vector3.one;
				trans.Find("Play").localScale = Vector3.zero;
				trans.Find("Lock").localScale = Vector3.zero;
			}
			else {
				trans.Find("Replay").localScale = Vector3.zero;
				trans.Find("OK").localScale = Vector3.zero;
				if(i > PlayerPrefs.GetInt("LevelUnlock", 1)) {
					trans.Find("Lock").localScale = Vector3.one;
					trans.Find("Play").localScale = Vector3.zero;
				}
				else {
					trans.Find("Lock").localScale = Vector3.zero;
					trans.Find("Play").localScale = Vector3.one;
				}
			}
			i++;
		}
	}

	/// <summary>
	/// Counts only direct children of the level root with the tag.
	/// </summary>
	int OrbCount(int levelNumber) {
		int result = 0;
		foreach(Transform trans in levels[levelNumber-1].transform) {
			if(trans.tag == "Orb") result++;
		}
		return result;
	}

	int CubeCount(int levelNumber) {
		int result = 0;
		foreach(Transform trans in levels[levelNumber-1].transform) {
			if(trans.tag == "Cube") result++;
		}
		return result;
	}

	/// <summary>
	/// A pickup counts as collected when its first child is scaled to zero, which SFPlayerControl
	/// does on contact and BeginGame undoes.
	/// </summary>
	int OrbCountCollected(int levelNumber) {
		int result = 0;
		foreach(Transform trans in levels[levelNumber-1].transform) {
			if(trans.tag == "Orb" && trans.GetChild(0).localScale == Vector3.zero) result++;
		}
		return result;
	}

	int CubeCountCollected(int levelNumber) {
		int result = 0;
		foreach(Transform trans in levels[levelNumber-1].transform) {
			if(trans.tag == "Cube" && trans.GetChild(0).localScale == Vector3.zero) result++;
		}
		return result;
	}

	void Update()
	{
		if (gameState == SFGameState.playing)
		{
			runTimer += Time.deltaTime;
			runTimerGUI.text = runTimer.ToString("0.00");
		}
	}

	/// <summary>
	/// Shared by a fresh start and a respawn after death; it resets neither runTimer nor
	/// resetPoint, so a respawn continues the clock from the last checkpoint.
	/// </summary>
	public void BeginGame()
	{
		gameGUI.SetActive (true);
		levelSelectGUI.SetActive(false);
		mainMenuGUI.SetActive(false);

		// Deactivating other levels must come before the pickup reset: FindGameObjectsWithTag
		// returns active objects only, so only this level's pickups are restored.
		foreach(GameObject lvl in levels) {
			lvl.SetActive(false);
		}
		levels[level-1].SetActive(true);
		foreach(GameObject pickup in GameObject.FindGameObjectsWithTag("Turbo")) {
			pickup.transform.GetChild(0).localScale = Vector3.one;
		}
		foreach(GameObject pickup in GameObject.FindGameObjectsWithTag("Orb")) {
			pickup.transform.GetChild(0).localScale = Vector3.one;
		}
		foreach(GameObject pickup in GameObject.FindGameObjectsWithTag("Cube")) {
			pickup.transform.GetChild(0).localScale = Vector3.one;
		}
		pc.gameObject.SetActive(true);
		Vector3 startPos = levels[level-1].transform.Find("StartPosition").position;
		// A checkpoint overrides position and colour; for "Reset21" the character at index 6 is
		// '1', giving colour 1. The name needs a digit there or int.Parse throws.
		if (resetPoint != "") {
			startPos = levels[level-1].transform.Find(resetPoint).position;
			pc.SwapColor(int.Parse(resetPoint.Substring(6,1)));
			// Hints are set only for these checkpoints in levels 1 and 5; any other checkpoint
			// leaves the text already shown.
			if(level == 1){
				if(resetPoint == "Reset11")
					gameGUI.transform.Find("HelpText").GetComponent<Text>().text = "Tap right to jump!";
				if(resetPoint == "Reset21")
					gameGUI.transform.Find("HelpText").GetComponent<Text>().text = "Tap left to switch color!";
				if(resetPoint == "Reset32")
					gameGUI.transform.Find("HelpText").GetComponent<Text>().text = "Jump then switch color!";
			}
			if(level == 5){
				if(resetPoint == "Reset12"){
					gameGUI.transform.Find("HelpText").GetComponent<Text>().text = "Drop then jump in mid air!";
				}
				if(resetPoint == "Reset22"){
					gameGUI.transform.Find("HelpText").GetComponent<Text>().text = "Drop then double jump in mid air!";
				}
			}
		}
		else {
			if(level == 1)
				gameGUI.transform.Find("HelpText").GetComponent<Text>().text = "Tap right to jump!";
			else if(level == 5)
				gameGUI.transform.Find("HelpText").GetComponent<Text>().text = "Jump then tap again to double jump!";
			else
				gameGUI.transform.Find("HelpText").GetComponent<Text>().text = "";
		}
		// The position is set before respawn so the character reappears at the chosen point.
		pc.GetComponent<wsPlatformCharacter>().setRespawnPosition(startPos);
		pc.GetComponent<wsPlatformCharacter>().respawn();
		// With no checkpoint, the colour comes from the StartPosition's tag so the player matches
		// the ground it starts on.
		if (resetPoint == ""){
			if(levels[level-1].transform.Find("StartPosition").tag == "GroundType2")
				pc.SwapColor(2);
			else
				pc.SwapColor(1);
		}
		pc.GetComponent<wsPlatformCharacter>().faceRight();
		BlindersBlink();
		// Setting playing restarts the timer here and input in SFPlayerControl.
		gameState = SFGameState.playing;
	}

	/// <summary>
	/// Covers the screen with both blinders, then shrinks them vertically to nothing over 0.6
	/// seconds.
	/// </summary>
	void BlindersBlink()
	{
		blinder1.transform.localScale = Vector3.one;
		blinder2.transform.localScale = Vector3.one;
		LeanTween.scaleY(blinder1, 0, 0.6f);
		LeanTween.scaleY(blinder2, 0, 0.6f);
	}

	public void EndGame()
	{
		Debug.Log ("End Game");
		// The player is hidden first; its transform is still read for the effect's position.
		pc.gameObject.SetActive(false);
		GameObject newEffect = Instantiate (deathEffectPrefab, pc.transform.position, pc.transform.rotation);
		Destroy (newEffect, 3f);
		PlaySound("Death");
		// paused stops the timer and player input for the 1.5 seconds before ResetGame respawns.
		gameState = SFGameState.paused;
		StartCoroutine("ResetGame");
	}

	IEnumerator ResetGame()
	{
		yield return new WaitForSeconds (1.5f);
		BeginGame();
	}

	public void CompleteLevel()
	{
		Debug.Log ("Complete Level");
		PlaySound ("Finish");
		bool nextLevelUnlocked = false;
		pc.gameObject.SetActive(false);

		// Stored counts only ever rise, so each keeps the best run.
		if(OrbCountCollected(level) > PlayerPrefs.GetInt("LevelOrbs"+level))
			PlayerPrefs.SetInt("LevelOrbs"+level, OrbCountCollected(level));
		if(CubeCountCollected(level) > PlayerPrefs.GetInt("LevelCubes"+level))
			PlayerPrefs.SetInt("LevelCubes"+level, CubeCountCollected(level));
		if(pc.noSwitches)
			PlayerPrefs.SetInt("LevelNoSwitch"+level, 1);
		// An unset best time reads as 100000000, so the first finish is recorded.
		if(runTimer < PlayerPrefs.GetFloat("LevelTime"+level, 100000000)) 
			PlayerPrefs.SetFloat("LevelTime"+level, runTimer);

		PlayerPrefs.SetFloat("LevelLastTime"+level, runTimer);

		gameGUI.SetActive(false);
		levelSelectGUI.SetActive(true);

		// The stored counts were just raised to at least this run's counts, so each equality holds
		// when this run matched or set the best; any one of the three lets the next level unlock,
		// once, and only if a next level exists.
		if(OrbCountCollected(level) == PlayerPrefs.GetInt("LevelOrbs"+level) 
		   || CubeCountCollected(level) == PlayerPrefs.GetInt("LevelCubes"+level)
		   || PlayerPrefs.GetInt("LevelNoSwitch"+level) == 1) 
		{
			if(PlayerPrefs.GetInt("LevelUnlock", 1) < level+1 && level < levels.Length) {
				PlayerPrefs.SetInt("LevelUnlock", level+1);
				nextLevelUnlocked = true;
			}
		}
		gameState = SFGameState.menu;
		SetLevelText(nextLevelUnlocked);

		// An ad shows only when nothing new was unlocked.
		if(!nextLevelUnlocked) {
			AdsControl.Instance.showAds();
		}
	}

	public void PlaySound(string name)
	{
		// Sounds are objects under Audio named after the cue; a missing one is skipped silently.
		GameObject sound = GameObject.Find ("Audio/" + name);
		if (!sound)
			return;
		sound.GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Clearing resetPoint and runTimer here is what makes this a fresh attempt rather than a
	/// respawn.
	/// </summary>
	public void PlayGame(int levelNumber)
	{
		Debug.Log (levelNumber);
		level = levelNumber;
		resetPoint = "";
		runTimer = 0;
		PlaySound ("Start");
		BeginGame();
	}

	// UI
	public void showLevelSelect()
	{
		// While only level 1 is unlocked the select screen is skipped and level 1 starts at once.
		if(PlayerPrefs.GetInt("LevelUnlock", 1) == 1){
			PlayGame(1);
			return;
		}
		pc.gameObject.SetActive(false);
		gameGUI.SetActive (false);
		levelSelectGUI.SetActive(true);
		mainMenuGUI.SetActive(false);
		SetLevelText(false);
		gameState = SFGameState.menu;

		GameObject levelSelectContent = levelSelectGUI.transform.Find("Scroll View/Viewport/Content").gameObject;
		// Same scroll as NextLevel: reset to the first panel, then slide 400 units left per level
		// after the first.
		levelSelectContent.GetComponent<RectTransform>().anchoredPosition = new Vector3(-640, 400f, 0);
		if(level != 1) {
			LeanTween.moveLocal(levelSelectContent, levelSelectContent.transform.localPosition + Vector3.left*400*(level-1) , 0.7f);
		}
	}

	public void showMainMenu()
	{
		pc.gameObject.SetActive(false);
		gameGUI.SetActive (false);
		levelSelectGUI.SetActive(false);
		mainMenuGUI.SetActive(true);
		gameState = SFGameState.menu;
	}

	public void toggleMusic()
	{
		if (GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().Pause();
		} else {
			GetComponent<AudioSource>().Play();
		}
	}

	public void ExitMiniGame()
	{
		// Loads the scene at build index 0, leaving this one.
		Application.LoadLevel(0);
	}

	public void ExitGame()
	{
		// Shows an ad, then returns to the main menu.
		AdsControl.Instance.showAds();
		showMainMenu();
	}
}
