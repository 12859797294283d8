/*
 * Handles the car's input, speed, lives and collisions while HEGameController moves it along the
 * road. A lower currentSpeed means faster travel, because the controller scales time by
 * minSpeed/currentSpeed. Boosting lowers the value, while hits and the constant drift raise it,
 * and it stays between maxSpeed and minSpeed. The controller calls Reset at each new game and is
 * told through EndGame when the lives run out.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class HEPlayerControl : MonoBehaviour
{
    public Transform car;
    float sidewaysSpeed = 6.0f;
    public float currentSpeed = 3.0f;
    public float minSpeed = 3.0f;
    public float maxSpeed = 2.0f;
    public float acceleration = 1.0f;
    public float deceleration = 0.3f;
    HEGameController gc;
    float hitTimer = 0.0f;
    public int lives;
    public ParticleSystem afterBurnPS;
    public ParticleSystem waterSpray;
    public GameObject explosionPrefab;
    public GameObject fire;
    GameObject life1;
    GameObject life2;
    GameObject life3;
    // Use this for initialization
    void Start()
    {
        // Requires a HEGameController in the scene with Life1-3 children under its GameGUI.
        gc = FindObjectOfType<HEGameController>();
        life1 = gc.GameGUI.transform.Find("Life1").gameObject;
        life2 = gc.GameGUI.transform.Find("Life2").gameObject;
        life3 = gc.GameGUI.transform.Find("Life3").gameObject;
        fire.SetActive(false);
        waterSpray.Stop();
    }

    public void Reset()
    {
        currentSpeed = minSpeed;
        lives = 3;
        DrawLives();
        car.localPosition = Vector3.zero;
        fire.SetActive(false);
        waterSpray.Play();
    }

    void DrawLives()
    {
        life1.SetActive(lives > 0);
        life2.SetActive(lives > 1);
        life3.SetActive(lives > 2);
    }

    /// <summary>
    /// hitTimer gives two seconds in which further hits do nothing. A counted hit spins the car,
    /// shakes the camera and spawns an explosion parented here for three seconds. It also removes a
    /// life, and reaching zero ends the game.
    /// </summary>
    void Hit()
    {
        if (hitTimer <= 0)
        {
            hitTimer = 2.0f;

            gc.PlaySound("Hit");
            Debug.Log("Hit");

            LeanTween.rotateAroundLocal(car.gameObject, Vector3.up, 720.0f, 2.0f).setEase(LeanTweenType.easeOutBounce);
            LeanTween.moveLocalX(Camera.main.gameObject, Camera.main.transform.localPosition.x + 0.1f, 0.05f).setLoopPingPong(10);
            LeanTween.moveLocalY(Camera.main.gameObject, Camera.main.transform.localPosition.y + 0.1f, 0.05f).setLoopPingPong(10);


            lives--;

            GameObject explosion = Instantiate(explosionPrefab, car.position, Quaternion.identity);
            Destroy(explosion, 3.0f);
            explosion.transform.parent = this.transform;

            DrawLives();
            if (lives <= 0)
            {
                fire.SetActive(true);
                waterSpray.Stop();

                gc.EndGame();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gc.gameState == HEGameState.Play)
        {
            // The engine sound plays only during play and pauses otherwise.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            if (GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Pause();
            }
        }

        if (gc.gameState != HEGameState.Play)
        {
            return;
        }
        if (hitTimer > 0)
        {
            hitTimer -= Time.deltaTime;
            // While recovering, currentSpeed climbs eight times faster than the normal drift,
            // slowing the car, and boosting is blocked.
            currentSpeed += Time.deltaTime * deceleration * 8;
        }
        // The afterburner is stopped every frame and restarted only while boosting.
        afterBurnPS.Stop();
        afterBurnPS.GetComponent<AudioSource>().Pause();
        // Holding both Left and Right, or the A key, boosts instead of steering.
        if (((CrossPlatformInputManager.GetButton("Left") && CrossPlatformInputManager.GetButton("Right")) || Input.GetKey("a")) && hitTimer <= 0)
        {
            currentSpeed -= Time.deltaTime * acceleration;
            afterBurnPS.Play();
            afterBurnPS.GetComponent<AudioSource>().Play();
        }
        else
        if (CrossPlatformInputManager.GetButton("Left"))
        {
            car.localPosition += Vector3.left * Time.deltaTime * sidewaysSpeed;
        }
        else
        if (CrossPlatformInputManager.GetButton("Right"))
        {
            car.localPosition += Vector3.right * Time.deltaTime * sidewaysSpeed;
        }

        // Clamping sets the whole local position, so y and z also become 0.
        if (car.localPosition.x > 3.0f)
        {

            car.localPosition = Vector3.right * 3.0f;

        }
        if (car.localPosition.x < -3.0f)
        {
            car.localPosition = Vector3.left * 3.0f;
        }

        // With defaults of minSpeed 3, maxSpeed 2 and deceleration 0.3, a released boost drifts
        // from 2 back to 3 in about 3.3 seconds, and pitch falls from 1.5 to 1.0.
        currentSpeed += Time.deltaTime * deceleration;
        currentSpeed = Mathf.Max(currentSpeed, maxSpeed);
        currentSpeed = Mathf.Min(currentSpeed, minSpeed);
        GetComponent<AudioSource>().pitch = (minSpeed / currentSpeed);
    }

    /// <summary>
    /// A coin adds 10 directly to the controller's score and is destroyed at once.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Enemy")
        {
            Hit();

        }
        else
        if (col.tag == "Coin")
        {
            gc.score += 10;
            gc.PlaySound("Coin");
            Destroy(col.gameObject);
        }
    }
}
