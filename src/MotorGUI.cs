using UnityEngine;

/// <summary>
/// The bike's meter: counts the round's time limit down and sets PlayerPrefs "Outoftime" to 1 when it
/// runs out, which CollisionDetect reads to end the round.
/// </summary>
public class MotorGUI : MonoBehaviour {

	public bool gameover;
	public float timeLimit = 120f;
	public float timeLeft;
	public GUIStyle timestyle;
	public float originalWidth = 2048f;
	public float originalHeight = 1536f;

	void Start () {
		PlayerPrefs.SetInt("Outoftime", 0);
		timeLeft = timeLimit;
	}

	void Update () {
		if (gameover || timeLeft <= 0)
			return;
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			timeLeft = 0;
			PlayerPrefs.SetInt("Outoftime", 1);
		}
	}

	void OnGUI () {
		// Laid out on the same 2048x1536 canvas as GameController.
		Vector3 scale = new Vector3(Screen.width / originalWidth, Screen.height / originalHeight, 1);
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		GUI.Label(new Rect(originalWidth - 400, 100, 200, 100), "Time : " + Mathf.CeilToInt(timeLeft), timestyle);
		GUI.matrix = svMat;
	}
}
