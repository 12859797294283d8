using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car; // subnamespace containing car controller.

/// <summary>
/// IMGUI overlay for pause, resume and camera switching, laid out for 2048x1536 and scaled to the
/// screen.
/// </summary>
public class MotorCamera : MonoBehaviour
{
public bool pause;
public bool levelclear;
public float curRotation;
public float originalWid = 2048f; 
public float originalHeig = 1536f;


public GUISkin GUISkin;

public GUIStyle pausebutton;
public GUIStyle playbutton;
public GUIStyle camswitch;

public Transform[] cameraSwitchView;

public CarController car;

private Vector3 scale;

public int x1;
public int y1;
public int x2;
public int y2;
public float progress;
public int Switch;
	
	void Start ()
    {
		pause = false;


		Time.timeScale = 1; // game start at normal mode

		levelclear = false;

		cameraSwitchView[0].gameObject.SetActive(true);

		cameraSwitchView[1].gameObject.SetActive(false);

		}
	
	void OnGUI() { // gui function

	
		// A 1024x768 screen gives scale 0.5, so the 223x173 buttons draw at 111.5x86.5.
		scale.x = Screen.width / originalWid;
		scale.y = Screen.height / originalHeig;
		scale.z = 1;
		var svMat = GUI.matrix;
		// The previous matrix is restored at the end so other OnGUI drawing is not scaled.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		GUI.depth = 0;


if(!levelclear)
        {

            curRotation = car.CurrentSpeed / 100f;

		if(!pause)
        {
            if (GUI.Button(new Rect(40, 90, 223f, 173f), "", pausebutton))
			{
					pause = true;
					PlayerPrefs.SetInt("pause", 1);
					Time.timeScale = 0; // game pause
					AudioListener.volume = 0; // stop audio
				}
           
		}else
        {
                if (GUI.Button(new Rect(40, 90, 223f, 173f), "", playbutton)) {
                    pause = false;
					PlayerPrefs.SetInt("pause", 0);
					Time.timeScale = 1; // game play
					AudioListener.volume = 1;// play all sound audio
					
					// Requires a CollisionDetect component on the car object.
					car.GetComponent<CollisionDetect>().ResetCarPosition(); // if pause in car not stay in road,reset it back on road
                }
        }

			if (GUI.Button(new Rect(40, 260, 223f, 173f), "",camswitch))
			{
			
				// While paused, a press does not advance the index, but the current view is still
				// reapplied.
				if(Time.timeScale != 0)// if game is not paused
				{
					Switch = Switch+1;
					if(Switch > cameraSwitchView.Length-1)
					{
						Switch = 0;
					}
				}
	
			
				// Only views 0 and 1 are toggled. Any index above 0 shows view 1.
				if(Switch ==0) // game camera always in first person camera view
				{
					cameraSwitchView[0].gameObject.SetActive(true);
				
					cameraSwitchView[1].gameObject.SetActive(false);
				}
				else // game camera always in behind camera view
				{
					cameraSwitchView[1].gameObject.SetActive(true);
					
					cameraSwitchView[0].gameObject.SetActive(false);
				}

				
			}
		}
        
		GUI.matrix = svMat; 
	}
}
