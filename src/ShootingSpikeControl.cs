using UnityEngine;

public class ShootingSpikeControl : MonoBehaviour {

    public float speed = 27f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves along its own forward axis at speed units per second, 27 by default.
        transform.Translate(Vector3.forward * speed * Time.deltaTime);

	}
}
