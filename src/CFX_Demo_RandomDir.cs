using System;
using UnityEngine;

/*----------------------------------------------------------------------------------------------
    "CFX_Demo_RandomDir" :
Simple script used specifically for demos in Cartoon FX which instantiates a particle system with random rotation
----------------------------------------------------------------------------------------------*/


public class CFX_Demo_RandomDir : MonoBehaviour
{
	/// <summary>
	/// Euler ranges in degrees. The defaults turn the object only about Y, from 0 to 360.
	/// </summary>
	public Vector3 min = new Vector3(0.0f, 0.0f, 0.0f),
				max = new Vector3(0.0f, 360.0f, 0.0f);	
	
    // Awake is called when the script instance is being loaded
    void Awake()
    {
        // UnityEngine.Random is written in full because System also defines Random.
        transform.eulerAngles = new Vector3(UnityEngine.Random.Range(min.x, max.x), UnityEngine.Random.Range(min.y, max.y), UnityEngine.Random.Range(min.z, max.z));
    }

}
