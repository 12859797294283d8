/*
 * Drives an enemy car along a chain of Bezier paths held by the game controller, tilts the car
 * body as its heading turns, and moves it to another of three lanes every three seconds. Movement
 * and engine audio run only while the controller's state is Play; in any other state the audio is
 * paused and Update returns early. pathCompletionTime counts down the seconds left on the current
 * segment, and currentSpeed is how many seconds each segment takes.
 */
using UnityEngine;

public class HEEnemyControl : MonoBehaviour
{
    public Transform car;
    public LTBezierPath path;
    HEGameController gc;
    public float pathCompletionTime;
    public int lane = 1;
    private float timeToChangeLane;
    private float sidewaysSpeed = 6f;
    public float currentSpeed = 4f;

    // Start is called before the first frame update
    void Start()
    {
        gc = FindObjectOfType<HEGameController>();
    }

    // Update is called once per frame
    void Update()
    {

        if (gc.gameState == HEGameState.Play)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            if(GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Pause();
            }
        }

        if (gc.gameState != HEGameState.Play)
        {
            return;
        }
        if (path != null)
        {
            pathCompletionTime -= Time.deltaTime;
            if (pathCompletionTime <= 0)
            {
                // Carries leftover time into the next segment. With currentSpeed 4 and a countdown
                // that reaches -0.1, the next segment starts at 3.9, so progress begins at 0.025
                // instead of 0.
                pathCompletionTime = currentSpeed + pathCompletionTime;
                path = gc.paths[gc.paths.IndexOf(path) + 1];
            }
            Quaternion initialRot = this.transform.rotation;
            // Progress runs from 0 to 1 as the countdown falls from currentSpeed to 0.
            path.place(this.transform, (currentSpeed - pathCompletionTime) / currentSpeed, Vector3.up);

            // Subtracts raw quaternion y components, not Euler angles, and scales the result by
            // 100 so that the ±0.3 thresholds below pick a lean direction.
            float carTurnAngleY = (initialRot.y - this.transform.rotation.y) * 100;

            if (carTurnAngleY < -0.3f)
            {
                car.localRotation = Quaternion.RotateTowards(car.localRotation, Quaternion.Euler(0, 0, -10f), 50f * Time.deltaTime);
            }
            else if (carTurnAngleY > 0.3f)
            {
                car.localRotation = Quaternion.RotateTowards(car.localRotation, Quaternion.Euler(0, 0, 10f), 50f * Time.deltaTime);
            }
            else
            {
                car.localRotation = Quaternion.RotateTowards(car.localRotation, Quaternion.Euler(0, 0, 0), 50f * Time.deltaTime);
            }
        }
        timeToChangeLane -= Time.deltaTime;
        if(timeToChangeLane <= 0)
        {
            timeToChangeLane = 3f;
            ChangeLane();
        }
    }

    void ChangeLane()
    {
        int num = 1;
        while (true)
        {
            // The integer overload of Random.Range excludes 3, so lanes are 0, 1 or 2. The loop
            // redraws until it gets a lane other than the current one.
            num = Random.Range(0, 3);
            if(num != lane)
            {
                lane = num;
                float x = 0;
                if(lane == 0)
                {
                    x = -3;
                }
                if (lane == 2)
                {
                    x = 3;
                }
                // Lane 1 stays at x 0. The one-second tween finishes well inside the three-second
                // interval between lane changes.
                LeanTween.moveLocalX(car.gameObject, x, 1);
                break;
            }
        }
    }
}
