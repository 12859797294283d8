using UnityEngine;

public class RandomSpin : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Random turn about the vertical axis once at start, so copies face differently.
        transform.Rotate(0, Random.Range(-360f, 360f), 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
