/*
 * Enforces the colour rule for the player: it is colour 1 or 2, and touching ground tagged with
 * the other colour, or any wall, ends the run through SFGameController.EndGame. While the
 * controller's state is playing, Fire2 flips the colour and Fire1 plays the jump cue; movement
 * itself comes from wsPlatformCharacter on the same object. Triggers hide collected pickups, store
 * checkpoints in the controller's resetPoint and report the level end.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class SFPlayerControl : MonoBehaviour {
	public int PlayerColor;
	SFGameController gc;
	public ParticleSystem ps1, ps2, ground1, ground2, wall;
	public Material Color1Mat, Color2Mat;
	public SkinnedMeshRenderer smr;
	public GameObject SwapEffectPrefab, Trail;
	/// <summary>
	/// Set to 1.5 seconds by a Turbo pickup and counted down only while playing.
	/// </summary>
	public float turboPeriod = 0;
	/// <summary>
	/// Stays true until the player flips colour by input; SwapColor sets it back.
	/// </summary>
	public bool noSwitches;

	// Use this for initialization
	void Start () {
		gc = FindObjectOfType<SFGameController>();
		SwapColor(1);
	}

	/// <summary>
	/// Any value other than 1 becomes 2. The controller calls this on every BeginGame, so it also
	/// restarts the no-switch record for each spawn.
	/// </summary>
	public void SwapColor(int colorInt) {
		PlayerColor = colorInt;
		if(PlayerColor == 1) {
			smr.material = Color1Mat;
		} else {
			PlayerColor = 2;
			smr.material = Color2Mat;
		}
		noSwitches = true;
	}

	// Update is called once per frame
	void Update () {
		if (gc.gameState == SFGameState.playing)
		{
			if(CrossPlatformInputManager.GetButtonDown ("Fire2"))
			{
				if(PlayerColor == 1) {
					PlayerColor = 2;
					smr.material = Color2Mat;
				} else {
					PlayerColor = 1;
					smr.material = Color1Mat;
				}

				// Parented to the player so the effect follows it; removed after 3 seconds.
				GameObject newEffect = Instantiate (SwapEffectPrefab, transform.position, transform.rotation);
				newEffect.transform.parent = transform;

				Destroy (newEffect, 3f);
				gc.PlaySound ("Switch");
				noSwitches = false;
			}

			if(CrossPlatformInputManager.GetButtonDown ("Fire1")) {
				gc.PlaySound("Jump");
			}
			
			// Each colour's particles run only for the current colour and not while falling; the
			// trail shows whenever the character is off the ground.
			ps1.enableEmission = PlayerColor == 1 && GetComponent<wsPlatformCharacter>().animState != wsPlatformCharacter.AnimState.Falling;
			ps2.enableEmission = PlayerColor == 2 && GetComponent<wsPlatformCharacter>().animState != wsPlatformCharacter.AnimState.Falling;
			Trail.SetActive(GetComponent<wsPlatformCharacter>().animState != wsPlatformCharacter.AnimState.Grounded);		
			if(turboPeriod > 0)
				turboPeriod -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Landing gives particles and a sound either way; only a colour mismatch or a wall ends the
	/// run.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "GroundType1"){
			ground1.Emit(20);
			gc.PlaySound ("Land");
			if(PlayerColor != 1)
				gc.EndGame();
		}
		if(collision.gameObject.tag == "GroundType2"){
			ground2.Emit(20);
			gc.PlaySound ("Land");
			if(PlayerColor != 2)
				gc.EndGame();
		}
		if(collision.gameObject.tag == "Wall"){
			// Moved to the first contact point so the burst appears where the wall was hit.
			wall.transform.position = collision.contacts[0].point;
			wall.Emit(20);
			gc.PlaySound ("Land");
			gc.EndGame();
		}
	}
	/// <summary>
	/// Repeating the checks while in contact means flipping to the wrong colour while standing on
	/// ground also ends the run.
	/// </summary>
	void OnCollisionStay(Collision collision){
		if(collision.gameObject.tag == "GroundType1") {
			if(PlayerColor != 1)
				gc.EndGame();
		}
		if(collision.gameObject.tag == "GroundType2") {
			if(PlayerColor != 2)
				gc.EndGame();
		}
		if(collision.gameObject.tag == "Wall") {
			gc.EndGame();
		}
	}
	void OnTriggerEnter(Collider col) {
		if(col.tag == "Turbo"){
			gc.PlaySound("Turbo");
			turboPeriod = 1.5f;
			// Scaling the first child to zero hides the pickup; CompleteLevel counts such children
			// as collected.
			col.transform.GetChild(0).localScale = Vector3.zero;
		}
		if(col.tag == "Orb"){
			gc.PlaySound("Orb");
			col.transform.GetChild(0).localScale = Vector3.zero;
		}
		if(col.tag == "Cube"){
			gc.PlaySound("Cube");
			col.transform.GetChild(0).localScale = Vector3.zero;
		}
		if(col.tag == "LevelEnd"){
			gc.CompleteLevel();
		}
		if(col.tag == "ResetPoint"){
			// The trigger object's name becomes the checkpoint that BeginGame respawns at.
			gc.resetPoint = col.name;
		}
	}

	void OnTriggerStay(Collider col) {
		if(col.tag == "Wind") {
			Debug.Log ("wind hit");
			// Pushes along the wind volume's up axis on every physics step while the player is
			// inside it.
			GetComponent<Rigidbody>().AddForce(col.transform.up * 2000f);
		}
	}
}
