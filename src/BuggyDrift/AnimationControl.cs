/*
 * Drives the car's visible model on top of its physics body. During play it turns steering input
 * and ground slope into a target yaw (visualTurn) and roll (rollZ), eases the model toward them,
 * and uses the resulting yaw to lay skid marks, set the skid sound and turn the front wheels. It
 * reads grounded and shockerTimer from VehicleControl, and gameState and both Skidmarks from
 * GameControl.
 */
using UnityEngine;

namespace BuggyDrift
{
    public class AnimationControl : MonoBehaviour
    {

        public float visualTurn;
        public Transform visualModel;
        public Transform skidMarksLeft;
        public Transform skidMarksRight;
        /// <summary>
        /// Index returned by the last AddSkidMark call for each side, handed back on the next call;
        /// set to -1 after any frame with little drift.
        /// </summary>
        private int lastSkidLeft;
        private int lastSkidRight;
        public GameControl gc;
        public VehicleControl vc;
        public AudioSource skidSound;
        private Quaternion driftRotation;
        /// <summary>
        /// Seconds spent with model yaw above 5 degrees, counted in the air too; ResetAnimation
        /// clears it.
        /// </summary>
        public float driftTimer;
        public float maxDriftAngle = 45f;
        public float driftAngleSpeed = 90f;
        public float rollZ;

        public GameObject frontLeftWheel;
        public GameObject frontRightWheel;

        // Use this for initialization
        void Start()
        {
            vc = FindObjectOfType<VehicleControl>();
            gc = FindObjectOfType<GameControl>();
        }

        public void ResetAnimation()
        {
            visualTurn = 0;
            visualModel.localRotation = Quaternion.Euler(Vector3.zero);
            skidSound.volume = 0;
            driftTimer = 0;
        }

        // Update is called once per frame
        void Update()
        {
            //Don't do anything if game is not begun
            if (gc.gameState != GameState.Play)
            {
                // Outside play the sound stops and nothing else runs, so the model keeps its last
                // pose.
                if (skidSound.isPlaying)
                {
                    skidSound.Stop();
                }
                return;
            }
            else
            {
                if (!skidSound.isPlaying)
                {
                    skidSound.Play();
                }
            }

            // In the air both targets go to zero, so the model eases back to straight and level.
            if (!vc.grounded)
            {
                visualTurn = 0;
                rollZ = 0;
            }
            else
            {
                // Both directions at once cancel out. While vc.shockerTimer is positive the
                // branches below swap sign, so input turns the model the opposite way.
                if ((UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Left") && UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Right")) || (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow)))
                {
                    visualTurn = 0;
                }
                else if (Input.GetKey(KeyCode.LeftArrow) || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Left"))
                {

                    if(vc.shockerTimer > 0)
                    {
                        visualTurn += driftAngleSpeed * Time.deltaTime;
                        // Example: at 60 fps with the default 90 degrees per second, visualTurn
                        // grows by 1.5 per frame and stops at 45 after 30 frames.
                        visualTurn = Mathf.Min(maxDriftAngle, visualTurn);
                    }
                    else
                    {
                        visualTurn -= driftAngleSpeed * Time.deltaTime;
                        visualTurn = Mathf.Max(-maxDriftAngle, visualTurn);
                    }
                }
                else if (Input.GetKey(KeyCode.RightArrow) || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Right"))
                {
                    if (vc.shockerTimer > 0)
                    {
                        visualTurn -= driftAngleSpeed * Time.deltaTime;
                        visualTurn = Mathf.Max(-maxDriftAngle, visualTurn);
                    }
                    else
                    {
                        visualTurn += driftAngleSpeed * Time.deltaTime;
                        visualTurn = Mathf.Min(maxDriftAngle, visualTurn);
                    }
                }
                else
                {
                    visualTurn = 0;
                }

                RaycastHit zHit;
                // Only a hit within 2 units below updates rollZ; otherwise the last value stays.
                if(Physics.Raycast(transform.position, -transform.up, out zHit, 2))
                {
                    Quaternion slopeRotation = Quaternion.FromToRotation(zHit.normal, transform.up);
                    rollZ = -slopeRotation.eulerAngles.z;
                }
            }

            // LerpAngle clamps t to 1, so at 60 fps with speed 90 (t = 1.5) the yaw takes
            // visualTurn at once, while easing back to zero uses t = 0.75. Roll moves at up to 90
            // × 24 = 2160 degrees per second.
            driftRotation = Quaternion.Euler(new Vector3(0, Mathf.LerpAngle(
                                                visualModel.localRotation.eulerAngles.y,
                                                visualTurn,
                                                (visualTurn == 0 ? 0.5f : 1f) * driftAngleSpeed * Time.deltaTime), Mathf.MoveTowardsAngle(visualModel.localRotation.eulerAngles.z, rollZ, driftAngleSpeed * Time.deltaTime * 24)));

            visualModel.localRotation = driftRotation;



            // DeltaAngle maps the 0–360 yaw to its signed distance from 0, so a yaw of 350 gives a
            // magnitude of 10.
            float driftMagnitude = Mathf.Abs(Mathf.DeltaAngle(driftRotation.eulerAngles.y, 0));

            if(driftMagnitude > 5)
            {
                if (vc.grounded)
                {
                    // Intensity is yaw/30 capped at 1 and volume is yaw/90: a 15 degree drift
                    // gives 0.5 intensity and about 0.17 volume.
                    lastSkidLeft = gc.SkidMarksLeft.AddSkidMark(skidMarksLeft.position, Vector3.up, Mathf.Min(driftMagnitude / 30f, 1f), lastSkidLeft);
                    lastSkidRight = gc.SkidMarksRight.AddSkidMark(skidMarksRight.position, Vector3.up, Mathf.Min(driftMagnitude / 30f, 1f), lastSkidRight);
                    skidSound.volume = driftMagnitude / 90;
                }
                else
                {
                    skidSound.volume = 0;
                }
                driftTimer += Time.deltaTime;
            }
            else
            {
                lastSkidLeft = -1;
                lastSkidRight = -1;
                skidSound.volume = 0;
            }

            frontLeftWheel.transform.localRotation = Quaternion.Euler(0, driftRotation.eulerAngles.y, 0);
            frontRightWheel.transform.localRotation = Quaternion.Euler(0, driftRotation.eulerAngles.y, 0);
        }
    }
}
