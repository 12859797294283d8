using UnityEngine;

public class CarColor : MonoBehaviour {
	
	public Color carColor;

	Renderer carRenderer;
	
	// Use this for initialization
	void Awake () {
		carRenderer = gameObject.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Set every frame so carColor edits show at once; only the first material is tinted.
		carRenderer.materials[0].color = carColor;
	}
}
