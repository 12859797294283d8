using UnityEngine;

/// <summary>
/// The split game's road: scrolls down while a game is playing; ResetPosition puts it back where it
/// stood at Start.
/// </summary>
public class RoadControl : MonoBehaviour {

	public float speed = 5f;
	Vector3 startPosition;
	GameControl gc;

	void Start () {
		startPosition = transform.position;
		gc = FindObjectOfType<GameControl>();
	}

	void Update () {
		if (gc.gameState == GameState.Playing)
			transform.position += Vector3.down * speed * Time.deltaTime;
	}

	public void ResetPosition () {
		transform.position = startPosition;
	}
}
