/*
 * Runs one race scene. Each frame it adds the player car's forward speed to a running score. It
 * draws a title menu, an in-race score label and a game-over panel with immediate-mode GUI laid
 * out on a 2048x1536 canvas. After a crash, SetGameOver starts a coroutine that calls Timeover two
 * seconds later, which records the score and high score and disables controls, paths and AI cars.
 * ResetGame turns them back on and sets the state to "Play". Start calls ResetGame after applying
 * the saved sound setting to the shared music players.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Utility;

public class GameController : MonoBehaviour {
	
	public Texture2D BGtexture;
	public GameObject Car,CarControls,AIcar1,AIcar2,AIcar3,path1,path2,path3;
	public GUIStyle plybtnstyle,MoreGamebtnstyle,SoundBtnstyle,SoundBtnstyle2;
	public AudioClip Buttonclicksound;
	public bool sound;
	Vector3 scale;
	/// <summary>
	/// Compared as a string: ResetGame sets "Play", Timeover sets "GameOver", and OnGUI also draws
	/// a "Title" screen.
	/// </summary>
	public string GameState;
	public AudioClip CrashSound;
	public GUIStyle musicOn,musicOff,scorestyle,scorestyle2,playagainbutton,gamecenterbutton,homebutton,freegames;
	public int score,highscore;
	public Texture darkTex;
	public UnityStandardAssets.Vehicles.Car.CarController carscript;
	public bool PaidVersion;
	public string recordTime ;
	public float scoreFloat;
	private int fontsize;
	public float originalWidth = 2048f;
	public float originalHeight = 1536f;
	private void Awake() {
		Application.targetFrameRate = 60;
	}

	private void Update () {
		// Only positive speed counts, and it counts whatever the state, so score approximates
		// distance; at speed 30 and 60 fps each frame adds 0.5.
		if (carscript.CurrentSpeed > 0)
		{
			scoreFloat += carscript.CurrentSpeed * Time.deltaTime;
		}
	}

	private void Start()
	{
		// A missing "sound" key reads as 0, so both tracks stay paused until the player turns
		// sound on.
		if (PlayerPrefs.GetInt ("sound") == 1) {
				if (Application.loadedLevel == 1) {
					AdsControl.Instance.lvl1music.Play ();
					AdsControl.Instance.lvl2music.Pause ();
				}

				if (Application.loadedLevel == 2) {
					AdsControl.Instance.lvl2music.Play ();
					AdsControl.Instance.lvl1music.Pause ();
				}

				sound = true;
		} else {
			AdsControl.Instance.lvl2music.Pause ();
			AdsControl.Instance.lvl1music.Pause ();
			sound = false;
		}

		this.ResetGame();
		AdsControl.Instance.ga.LogScreen("Game Play" + Application.loadedLevel);
	}

	void OnGUI(){

		// Rects below use canvas units; on a 1024x768 screen both scales are 0.5, so an 810-wide
		// button draws 405 pixels wide.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		// Restored at the end of OnGUI so later GUI drawing is not scaled twice.
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, scale );

		if (GameState == "Title") {
		
			GUI.DrawTexture (new Rect(0,0, originalWidth, originalHeight) , BGtexture);
		
		
			if (GUI.Button (new Rect (1024,968,810,270), "", plybtnstyle)) {

			AudioSource.PlayClipAtPoint (Buttonclicksound, transform.position);
			ResetGame();

			

			}

			if (GUI.Button (new Rect (1024,1198,810,270), "", MoreGamebtnstyle)) {
		
				AdsControl.Instance.showAds();
				AudioSource.PlayClipAtPoint (Buttonclicksound, transform.position);
			}

			if (PlayerPrefs.GetInt ("sound") == 1) {
				if (GUI.Button (new Rect (130, originalHeight - 300, 200,200), "", SoundBtnstyle)) {
					if (sound == true) {
						AudioSource.PlayClipAtPoint (Buttonclicksound, transform.position);
						sound = false;
						PlayerPrefs.SetInt ("sound", 0);
						GetComponent<AudioSource> ().Stop ();
					}

				}
			} else if (GUI.Button (new Rect (130, originalHeight - 300, 200,200), "", SoundBtnstyle2)) {
					sound = true;
					GetComponent<AudioSource> ().Play ();
					AudioSource.PlayClipAtPoint (Buttonclicksound, transform.position);
					PlayerPrefs.SetInt ("sound", 1);
			}

		
			}



		else if (GameState == "GameOver") {
		
		GUI.DrawTexture(new Rect(0,0, originalWidth, originalHeight) , darkTex);
		GUI.Label(new Rect(originalWidth/2+200, originalHeight/6,150,100), "GameOver",scorestyle);	
		GUI.Label(new Rect(originalWidth/4+400, 500,150,100), "Highscore :",scorestyle);	
		GUI.Label(new Rect(originalWidth/4+400, 700,150,100), "Score :",scorestyle);	
		GUI.Label(new Rect(originalWidth/4+400, 900,150,100), "Time :",scorestyle);	
		GUI.Label(new Rect(3*originalWidth/4 - 200, 500,150,100), highscore.ToString(),scorestyle);	
		GUI.Label(new Rect(3*originalWidth/4 - 200, 700,150,100), score.ToString(),scorestyle);	
		GUI.Label(new Rect(3*originalWidth/4 - 200, 900,150,100), recordTime,scorestyle);	
		if (GUI.Button (new Rect (originalWidth-1944, originalHeight-256,288,224), "", homebutton)) {

			AudioSource.PlayClipAtPoint (Buttonclicksound, transform.position);
			Application.LoadLevel (0);

		}

		if (GUI.Button (new Rect (originalWidth - 870, originalHeight -400, 640, 224), "", playagainbutton)) {

			AudioSource.PlayClipAtPoint (Buttonclicksound, transform.position);

				// The integer Range excludes 3, giving 0, 1 or 2: two times in three an ad shows
				// and scene 0 loads, otherwise the current level reloads.
				if (Random.Range(0,3) > 0){
				
					AdsControl.Instance.showAds();
					Application.LoadLevel(0);

				}else{

					Application.LoadLevel(Application.loadedLevel);

					}
							


						}

	
	}
		GUI.depth = 0;
		if (GameState == "Play") {
			GUI.Label(new Rect(originalWidth/2 - 60, 100,200,100), "Score : " + ((int)scoreFloat),scorestyle2);	
		}


	GUI.matrix = svMat; // restore matrix
	}
	private void ResetGame()
	{	Car.SetActive (true);
		CarControls.SetActive (true);
		Car.GetComponent<ObjectResetter>().DelayedReset(0.1f); 

		path1.SetActive (true);
		path2.SetActive (true);
		path3.SetActive (true);
		AIcar1.SetActive (true);
		AIcar2.SetActive (true);
		AIcar3.SetActive (true);
		GameState = "Play";
		// Zeroed here so each run starts from nothing; the previous run's rounded result stays in
		// score.
		scoreFloat = 0;
	}
		

	public void SetGameOver(){

		AudioSource.PlayClipAtPoint (CrashSound, transform.position);
		// Started by name, so the coroutine method must keep the name GameOver.
		StartCoroutine("GameOver");
		}
		
		
	
	public IEnumerator GameOver(){
		
		// Timeover runs two seconds after the crash sound; score keeps growing meanwhile if the
		// car still moves.
		yield return new WaitForSeconds(2);
		Timeover();
		
	}
	
	public void Timeover(){
		// Makes later calls, such as a second crash during the delay, do nothing once the run has
		// ended.
		if (GameState != "Play")
		return;

		// RoundToInt rounds to nearest, so 123.6 gives 124.
		score = Mathf.RoundToInt(scoreFloat);

		// Saves when no high score exists or the stored one is lower; with 120 stored and score
		// 124, 124 is saved, while an equal score keeps the stored value.
		if (PlayerPrefs.HasKey ("HighScore") && PlayerPrefs.GetInt ("HighScore") < score || !PlayerPrefs.HasKey ("HighScore")) {

			PlayerPrefs.SetInt ("HighScore", score);
			highscore = score;

			
		} else {
			highscore = PlayerPrefs.GetInt ("HighScore");
		
		}


		// The player car object itself stays active; only its controls and the traffic are
		// switched off.
		CarControls.SetActive (false);
		path1.SetActive (false);
		path2.SetActive (false);
		path3.SetActive (false);
		AIcar1.SetActive (false);
		AIcar2.SetActive (false);
		AIcar3.SetActive (false);
		GameState = "GameOver";
		AdsControl.Instance.ga.LogScreen("Game Over");

	}
	
}
