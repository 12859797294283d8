/*
 * Counts crashes of the car this component sits on and ends the run on the third crash or when a
 * stored out-of-time flag is set. Crashes come from three paths: wheel ground hits on
 * "wall"-tagged objects each physics step, fast collisions with walls or AI cars, and external
 * calls to terraincollision. Each counted crash spawns a one-second explosion and plays the
 * controller's crash sound. Below three hits the car respawns at the nearest waypoint; at three,
 * GameOver runs. Start must run first, since it fetches the controllers the other methods use.
 */
using UnityEngine;

public class CollisionDetect : MonoBehaviour
{
    /// <summary>
    /// Set once the out-of-time branch has run, so Timeover is called only once.
    /// </summary>
    public bool gameover;
    public MotorGUI meterscript;
    public GameObject Ragdoll;
    public GameObject ExplosionPrefab;
    GameController gc;
    /// <summary>
    /// Set on the third counted crash, after which all three crash paths stop counting.
    /// </summary>
    public bool collided;
    /// <summary>
    /// Shared crash count for all three paths; reaching 3 ends the game.
    /// </summary>
    public int hits;
    /// <summary>
    /// Its direct child transforms are the candidate respawn points.
    /// </summary>
    public Transform wayPoints;
    UnityStandardAssets.Vehicles.Car.CarController cc;
    
    private void Start()
    {
        cc = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
        gameover = false;
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        collided = false;
        hits = 0;
    }

    private void FixedUpdate()
    {
        // A stored value of 1 means time has run out.
        if (PlayerPrefs.GetInt("Outoftime") == 1)
        {
            if (gameover == false)
            {
                gc.Timeover();
                meterscript.gameover = true;
                gameover = true;
            }
        }

        // Checks the first four wheel colliders of the car controller.
        for (int i = 0; i < 4; i++)
        {
            UnityEngine.WheelHit wheelhit;

            cc.m_WheelColliders[i].GetGroundHit(out wheelhit);

            if (wheelhit.collider != null && wheelhit.collider.tag == "wall")
            {
                if (collided == false)
                {
                    hits += 1;

                    GameObject explosion = Instantiate(ExplosionPrefab, wheelhit.point, Quaternion.identity);
                    Destroy(explosion, 1f);
                    AudioSource.PlayClipAtPoint(gc.CrashSound, transform.position);
                    if (hits >= 3)
                    {
                        collided = true;
                        GameOver();
                        // The break stops other wheels in the same step from counting this crash
                        // again.
                        break;
                    }
                    else
                    {
                        ResetCarPosition();
                        break;
                    }
                }
            }
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "wall" || collision.gameObject.tag=="AICar")
        {
            // Only impacts with a relative speed above 10 count; slower bumps are ignored.
            if (collision.relativeVelocity.magnitude > 10f)
            {
              if (collided == false)
              {
                hits += 1;
                // The explosion appears at the first contact point, with its up axis turned to the
                // surface normal.
                ContactPoint contact = collision.contacts[0];
                Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
                Vector3 position = contact.point;
                GameObject explosion = Instantiate(ExplosionPrefab, position, rotation);
                Destroy(explosion, 1f);
                AudioSource.PlayClipAtPoint(gc.CrashSound, transform.position);
                if (hits >= 3)
                {
                    collided = true;
                    GameOver();
                }
                else
                {
                    ResetCarPosition();
                }
              }
            }
        }
    }

    /// <summary>
    /// Lets other code report a crash; the explosion appears at the car's own position and
    /// rotation.
    /// </summary>
    public void terraincollision()
    {
        if (collided == false)
        {
            hits += 1;
            GameObject explosion = Instantiate(ExplosionPrefab,transform.position,transform.rotation);
            Destroy(explosion, 1f);
            AudioSource.PlayClipAtPoint(gc.CrashSound, transform.position);
            if (hits >= 3)
            {
                collided = true;
                GameOver();
            }
            else
            {
                ResetCarPosition();
            }
        }
    }

    /// <summary>
    /// For example, 125.37 seconds since level load gives "02:05:37".
    /// </summary>
    string RecordTime()
    {
        float levelTime = Time.timeSinceLevelLoad;
        // The cast applies to levelTime first, so this divides whole seconds as integers.
        int minutes = (int)levelTime / 60;
        int seconds = (int)levelTime % 60;
        int fraction = (int)(levelTime * 100) % 100;
        return string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);
    }

    void GameOver()
    {
        gc.recordTime = RecordTime();
        GameObject ragdollInstance = Instantiate(Ragdoll, meterscript.transform.position, meterscript.transform.rotation);
        Destroy(ragdollInstance, 3f);
        gc.SetGameOver();
        meterscript.gameover = true;
        // The meter object is hidden only if an object named "Player Car" exists.
        if(GameObject.Find("Player Car"))
        {
            meterscript.gameObject.SetActive(false);
        }
    }

    public void ResetCarPosition()
    {
        Transform closest = null;
        // Keeps the child nearest the car; on ties the earlier child stays.
        foreach (Transform x in wayPoints)
        {
            if(closest == null)
            {
                closest = x;
            }
            else
            {
                if (Vector3.Distance(transform.position, x.position) < Vector3.Distance(transform.position, closest.position))
                {
                    closest = x;
                }
            }
        }
        // Zeroing both velocities stops the car from carrying its crash speed into the respawn.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        // The car is placed one unit above the chosen waypoint.
        transform.position = closest.position + Vector3.up;
        GetComponent<UnityStandardAssets.Utility.ObjectResetter>().DelayedReset(0f);
    }
}
