using UnityEngine;

public class PlayerControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only triggers tagged Obstacle end the run; others are ignored.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Obstacle") {
            FindObjectOfType<GameControl>().EndGame();
        }
    }

}
