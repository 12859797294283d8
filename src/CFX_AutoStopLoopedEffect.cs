using UnityEngine;

/*------------------------------------------------------------------------------------------
    "CFX_AutoStopLoopedEffect" :
    This script provides a way to stop looped CFX effects after a set time / on death (by adding the script to CFX prefabs)
------------------------------------------------------------------------------------------*/

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	// Effect duration
	public float effectDuration = 2.5f;
	private float d = 0.0f;
	
	void OnEnable()
	{
		// Reset on every enable so a reused effect runs its full time again.
		d = effectDuration;
	}
	
	// Update
	void Update()
	{
		if(d > 0)
		{
			d -= Time.deltaTime;
			// d crosses zero once, so Stop runs once per enable. Passing true stops child systems
			// too.
			if( d <= 0 )
			{
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate translateScript = gameObject.GetComponent<CFX_Demo_Translate>();
				if(translateScript != null) translateScript.enabled = false;
			}
		}
	}
}
