using UnityEngine;

/*----------------------------------------------------------------------------------------------
    "CFX_Demo_Translate" :
    Moves the effect along a direction; CFX_AutoStopLoopedEffect switches it off when the effect stops
----------------------------------------------------------------------------------------------*/

public class CFX_Demo_Translate : MonoBehaviour
{
	public float speed = 30.0f;
	public Vector3 direction = Vector3.forward;

	// Update
	void Update()
	{
		// Translate works in local space by default, so direction turns with the object; speed is
		// units per second.
		transform.Translate(direction * speed * Time.deltaTime);
	}
}
