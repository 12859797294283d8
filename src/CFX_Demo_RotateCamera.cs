using UnityEngine;

/*----------------------------------------------------------------------------------------------
    "CFX_Demo_RotateCamera" :
Simple script used in CFX_Demo to rotate the camera.
----------------------------------------------------------------------------------------------*/


public class CFX_Demo_RotateCamera : MonoBehaviour
{
	// Static declaration
	public static bool rotating = true;
	
	public Transform rotationCenter;
	/// <summary>
	/// Degrees per second about world up through rotationCenter.
	/// </summary>
	public float speed = 30.0f;
	
	// Update
	void Update()
	{
		// Static, so one switch pauses every rotating camera.
		if (rotating)
		    transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
		
	}
	
	
}
