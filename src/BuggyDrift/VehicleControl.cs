/*
 * Drives the player's buggy. Each frame, Update reads the arrow keys, space or the cross-platform
 * "Left"/"Right" buttons, steers, eases currentSpeed toward targetSpeed and moves the Rigidbody
 * along its forward axis with MovePosition. A rocket spline ride or a positive disabledTimer takes
 * over from that path. The collision and trigger callbacks sort what was hit by its Obstacle or
 * DrivingSurface component, then set per-surface speed and turn rate, push objects, start timed
 * effects or call CrashCar. The timed effects are float timers that Update counts down only while
 * the game is in Play. The grounded flag is written by the collision callbacks and read by Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace BuggyDrift {
    public class VehicleControl : MonoBehaviour {
        /// <summary>
        /// Target speeds in units per second for each surface, picked in OnCollisionEnter when a
        /// DrivingSurface is hit. roadSpeed also scales the engine pitch.
        /// </summary>
        public float roadSpeed = 15F;
        public float dirtSpeed = 10F;
        public float grassSpeed = 10F;
        public float iceSpeed = 11.5F;
        public float gravelSpeed = 11.5F;

        /// <summary>
        /// Turn rates in degrees per second, copied into currentTurnSpeed by surface and applied by
        /// Update while a direction is held.
        /// </summary>
        public float roadTurningAnglePerSecond = 90F;
        public float dirtTurningAnglePerSecond = 75F;
        public float grassTurningAnglePerSecond = 60F;
        public float iceTurningAnglePerSecond = 55F;
        public float gravelTurningAnglePerSecond = 104F;

        /// <summary>
        /// Applies only to the frame in which both directions or space are held on the ground, and
        /// affects that frame's move and engine pitch but not currentSpeed.
        /// </summary>
        public float boostMultiplier = 1.5F;

        /// <summary>
        /// Rate at which currentSpeed approaches targetSpeed, for example 0 to 15 on road takes 3
        /// seconds at 5 per second.
        /// </summary>
        public float basicAccelerationPerSecond = 5F;
        public float targetSpeed = 0F;
        public float currentSpeed = 0F;
        public float currentTurnSpeed = 0F;

        public DrivingSurfaceType currentRoadSurface;

        /// <summary>
        /// rb, gc and ac are overwritten in Start. engineSound and the particle fields must be
        /// assigned beforehand, because ResetCar and Update use them directly.
        /// </summary>
        public Rigidbody rb;
        public GameControl gc;
        public AudioSource engineSound;
        public bool grounded;
        public AnimationControl ac;

        public ParticleSystem smokePS;
        public ParticleSystem turboPS;
        public ParticleSystem dustLeftPS;
        public ParticleSystem dustRightPS;
        public ParticleSystem dustLeft1PS;
        public ParticleSystem dustRight1PS;
        public GameObject shieldEffect;

        /// <summary>
        /// Water, speed boost and oil timers are set on pickup, but their multipliers only change
        /// targetSpeed and currentTurnSpeed the next time a DrivingSurface collider is entered
        /// while the timer is still positive.
        /// </summary>
        private float waterTimer = 0F;
        /// <summary>
        /// Cone and tire hits push the obstacle with a force proportional to currentSpeed, then cut
        /// currentSpeed by these factors. For example, 12 becomes 6 after a cone and 1.2 after
        /// tires.
        /// </summary>
        public float coneInstantSpeedMultiplier = 0.5F;
        public float conePushPower = 50F;
        public float waterSpeedMultiplier = 0.7F;
        public float waterSteeringMultiplier = 0.5F;
        public float waterDuration = 3F;
        public float tiresInstantSpeedMultiplier = 0.1F;
        public float tirePushPower = 20F;

        private float speedBoostTimer = 0F;
        public float speedBoostMutiplier = 1.5F;
        public float speedBoostDuration = 5F;

        private float oilPatchTimer = 0F;
        public float oilPatchSpeedMultiplier = 0.9F;
        public float oilPatchSteeringMultiplier = 0.3F;
        public float oilPatchDuration = 3;

        /// <summary>
        /// While positive, Update skips all input, steering and MovePosition and only counts this
        /// down. Bumpers set 0.25 s, teleports 1 s and ResetCar 2 s.
        /// </summary>
        public float disabledTimer = 0;
        public float bumperPushPower = 800F;
        public float bumperDisableControlTime = 0.25F;

        public float explosivePushPower = 600F;
        /// <summary>
        /// Passed to ExplosiveControl.TriggerExplosion as the delay when the car bumps an explosive
        /// barrel.
        /// </summary>
        public float explosiveTimer = 2F;
        public float explosiveDistance = 9F;
        public float explosiveInstantSpeedMultipler = 0.9F;

        /// <summary>
        /// Duration of the tween that slides a moving bumper 6 units along its forward axis once
        /// the car enters its trigger.
        /// </summary>
        public float pushBumperMoveTime = 1.8F;

        /// <summary>
        /// Delay between touching a mine and its detonation, and also the length of its spin. The
        /// car crashes only if it is still within mineDistance at detonation.
        /// </summary>
        public float mineTimer = 1F;
        public float mineDistance = 6F;

        /// <summary>
        /// Base delay before falling road segments drop, plus a random 0 to 0.2 s per segment.
        /// </summary>
        public float fallingRoadTime = 0.5F;

        /// <summary>
        /// While positive, Update flips the sign of left and right steering.
        /// </summary>
        public float shockerDuration = 3;
        public float shockerTimer = 0F;

        /// <summary>
        /// While positive, entering ice gives road turning and dirt speed instead of the ice
        /// values.
        /// </summary>
        public float snowChainsDuration = 3F;
        private float snowChainsTimer = 0F;

        public float snowSpikeShootingDelay = 0.5F;

        /// <summary>
        /// While positive, spikes, mines and lasers neither stop nor crash the car, and Update
        /// keeps shieldEffect active.
        /// </summary>
        public float shieldDuration = 10F;
        private float shieldTimer = 0F;

        /// <summary>
        /// While positive, entering a Water surface does not crash the car.
        /// </summary>
        public float floatingWheelDuration = 10F;
        private float floatingWheelsTimer = 0F;

        public float teleportDisabledTime = 1F;

        // Used for tracking rocket spline movement
        private bool wasGrounded = false;
        /// <summary>
        /// Path of the current rocket ride and the car's 0 to 1 position along it. A non-null
        /// spline replaces normal driving in Update.
        /// </summary>
        private LTSpline currentSpline = null;
        private float splineRatio = 0F;

        /// <summary>
        /// Spawned at a mine's position when it detonates and destroyed 3 seconds later.
        /// </summary>
        public GameObject explosionPrefab;

        /// <summary>
        /// Units per second the car is dragged toward a whirlpool's centre while inside its
        /// trigger.
        /// </summary>
        public float whirlPoolPullSpeed = 4F;

        public int coinSilverScore = 10;
        public int coinGoldScore = 25;

        public float driftScorePerSecond = 50F;

        /// <summary>
        /// Degrees per second used to rotate roll, and in the air also pitch, back toward zero.
        /// </summary>
        public float rollDampener = 360F;

        // Use this for initialization
        void Start() {
            // ResetCar below reads rb and ac, so both lookups must finish before it is called.
            gc = FindObjectOfType<GameControl>();

            ac = GetComponent<AnimationControl>();

            rb = GetComponent<Rigidbody>();

            ResetCar();
        }

        // Update is called once per frame
        void Update() {
            // Outside Play the engine is silenced and everything else is skipped, including the
            // timer countdowns, so all timed effects freeze.
            if (gc.gameState != GameState.Play) {
                if (engineSound.isPlaying) {
                    engineSound.Stop();
                }
                return;
            }

            // Reset to 1 every frame, so a boost lasts only while the boost input is held.
            float tempBoostMultiplier = 1F;

            if (currentSpline != null) {
                // The ratio advances by speed over spline length. At currentSpeed 15 on a 30-unit
                // spline it gains 0.5 per second, so a ride from 0 lasts 2 seconds. currentSpeed
                // does not change during the ride.
                splineRatio += (currentSpeed / currentSpline.distance) * Time.deltaTime;
                if (splineRatio >= 1F) {
                    currentSpline = null;
                } else {
                    currentSpline.place(transform, splineRatio);
                }
            }

            // Checked again after the ride block, so on the frame the spline ends normal control
            // resumes at once.
            if (currentSpline == null) {
                if (disabledTimer <= 0F) {
                    if (grounded) {
                        // Holding both directions, or space, boosts instead of steering. Because
                        // this branch comes first, it wins over single-direction input.
                        if (((Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow)) || (CrossPlatformInputManager.GetButton("Left") && CrossPlatformInputManager.GetButton("Right")) || Input.GetKey("space"))) {
                            tempBoostMultiplier *= boostMultiplier;
                            turboPS.Play();
                    } else if (Input.GetKey(KeyCode.LeftArrow) || CrossPlatformInputManager.GetButton("Left")) {
                            // The rotation sign is reversed while shockerTimer is positive, so
                            // Left turns right.
                            transform.Rotate(Vector3.up * -currentTurnSpeed * Time.deltaTime * (shockerTimer > 0 ? -1 : 1));
                            turboPS.Stop();
                    } else if (Input.GetKey(KeyCode.RightArrow) || CrossPlatformInputManager.GetButton("Right")) {
                            transform.Rotate(Vector3.up * currentTurnSpeed * Time.deltaTime * (shockerTimer > 0 ? -1 : 1));
                            turboPS.Stop();
                        } else {
                            // Straitening up when no direction input is given
                            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(transform.rotation.eulerAngles.x, ac.visualModel.rotation.eulerAngles.y, 0), ac.driftAngleSpeed * Time.deltaTime);
                            turboPS.Stop();
                        }

                        // Dampening roll rotation, keeping the pitch
                        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0), rollDampener * Time.deltaTime);

                        // Acceleration happens only on the ground. In the air currentSpeed is held
                        // at its last value.
                        currentSpeed = Mathf.MoveTowards(currentSpeed, targetSpeed, basicAccelerationPerSecond * Time.deltaTime);
                        // Low angular drag on the ground, switched to 10 in the air to damp
                        // tumbling.
                        rb.angularDrag = 0.05F;

                        if (dustLeftPS.isStopped) {
                            dustLeftPS.Play();
                        }
                        if (dustRightPS.isStopped) {
                            dustRightPS.Play();
                        }
                        if (dustLeft1PS.isStopped) {
                            dustLeft1PS.Play();
                        }
                        if (dustRight1PS.isStopped) {
                            dustRight1PS.Play();
                        }
                        ParticleSystem.EmissionModule em1 = dustLeftPS.emission;
                        // Dust rate follows the speed ratio, for example currentSpeed 7.5 against
                        // targetSpeed 15 gives 10 particles per second for each emitter.
                        em1.rateOverTime = currentSpeed / targetSpeed * 20;
                        ParticleSystem.EmissionModule em2 = dustRightPS.emission;
                        em2.rateOverTime = currentSpeed / targetSpeed * 20;
                        ParticleSystem.EmissionModule em3 = dustLeft1PS.emission;
                        em3.rateOverTime = currentSpeed / targetSpeed * 20;
                        ParticleSystem.EmissionModule em4 = dustRight1PS.emission;
                        em4.rateOverTime = currentSpeed / targetSpeed * 20;
                    } else {
                        // Airborne: dust is cleared and stopped, and the grounded branch restarts
                        // it on landing because it plays any emitter that isStopped.
                        rb.angularDrag = 10;
                        dustLeftPS.Clear(); dustRightPS.Clear(); dustLeftPS.Stop(); dustRightPS.Stop();
                        dustLeft1PS.Clear(); dustRight1PS.Clear(); dustLeft1PS.Stop(); dustRight1PS.Stop();

                        // Straitening up while in air
                        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0), rollDampener * Time.deltaTime);
                    }
                    // Runs whether grounded or not, so the car keeps moving forward at its held
                    // speed through jumps.
                    rb.MovePosition(transform.position + (transform.forward * currentSpeed * tempBoostMultiplier * Time.deltaTime));
                } else {
                    // No input or movement runs while disabled. This is the only place the timer
                    // decreases.
                    disabledTimer -= Time.deltaTime;
                }
            }

            // Falling below y = -3 counts as a crash. Later frames do nothing more because
            // CrashCar only acts in Play.
            if (transform.position.y < -3) {
                CrashCar();
            }

            // For example, currentSpeed 15 with boost 1.5 and roadSpeed 15 gives a pitch of 1 +
            // 0.3 × 1.5 = 1.45.
            engineSound.pitch = 1 + 0.3f * currentSpeed * tempBoostMultiplier / roadSpeed;

            if (!grounded) {
                // Airborne overrides the speed-based pitch.
                engineSound.pitch = 2;
            }

            if (waterTimer > 0F) {
                waterTimer -= Time.deltaTime;
            }
            if (speedBoostTimer > 0F) {
                speedBoostTimer -= Time.deltaTime;
            }
            if (oilPatchTimer > 0F) {
                oilPatchTimer -= Time.deltaTime;
            }
            if (shockerTimer > 0F) {
                shockerTimer -= Time.deltaTime;
            }
            if (snowChainsTimer > 0F) {
                snowChainsTimer -= Time.deltaTime;
            }
            // The shield effect object is kept in step with the timer every frame, turning on
            // while it runs and off once it expires.
            if (shieldTimer > 0F) {
                shieldTimer -= Time.deltaTime;
                if (!shieldEffect.activeInHierarchy) {
                    shieldEffect.SetActive(true);
                }
            } else {
                if (shieldEffect.activeInHierarchy) {
                    shieldEffect.SetActive(false);
                }
            }
            if (floatingWheelsTimer > 0F) {
                floatingWheelsTimer -= Time.deltaTime;
            }
            wasGrounded = grounded;
        }

        /// <summary>
        /// Guarded by the Play state and switching that state to Menu, so several hazards hitting
        /// in the same frame trigger only one crash and one scheduled restart.
        /// </summary>
        public void CrashCar() {
            if (gc.gameState == GameState.Play) {
                gc.gameState = GameState.Menu;
                turboPS.Stop();
                smokePS.Play();
                dustLeftPS.Stop(); dustRightPS.Stop(); dustLeft1PS.Stop(); dustRight1PS.Stop();
                // Releasing the Z-rotation freeze lets the body tumble freely. ResetCar restores
                // the freeze.
                rb.constraints = RigidbodyConstraints.None;
                // GameControl.RestartLevel is called after 2 seconds through a LeanTween delayed
                // call.
                LeanTween.delayedCall(2F, () => {
                    gc.RestartLevel();
                });
            }
        }

        /// <summary>
        /// Returns the car to road values, clears motion, animation, the rocket spline and most
        /// timers, and stops all particle systems.
        /// </summary>
        public void ResetCar() {
            currentRoadSurface = DrivingSurfaceType.Road;
            currentTurnSpeed = roadTurningAnglePerSecond;
            targetSpeed = roadSpeed;
            if (!engineSound.isPlaying) {
                engineSound.Play();
            }
            rb.angularVelocity = Vector3.zero;
            rb.velocity = Vector3.zero;
            currentSpeed = 0;
            ac.ResetAnimation();
            waterTimer = 0F;
            speedBoostTimer = 0F;
            oilPatchTimer = 0F;
            disabledTimer = 0F;
            currentSpline = null;
            splineRatio = 0F;
            shockerTimer = 0F;
            shieldTimer = 0F;
            floatingWheelsTimer = 0F;

            smokePS.Stop();
            turboPS.Stop();
            dustLeftPS.Stop();
            dustRightPS.Stop();
            dustLeft1PS.Stop();
            dustRight1PS.Stop();

            rb.constraints = RigidbodyConstraints.FreezeRotationZ;
            // This later assignment replaces the zero set above, freezing controls for 2 seconds
            // after a reset because Update only counts the timer down before accepting input.
            disabledTimer = 2F;
        }

        /// <summary>
        /// Ignored outside Play. Obstacle types are tested in turn, and surfaces afterwards.
        /// Surface branches first set base turn and speed values, then active water, boost and oil
        /// timers multiply them. For example, road with water and boost gives 15 × 0.7 × 1.5 =
        /// 15.75 target speed and 90 × 0.5 = 45 turn rate.
        /// </summary>
        void OnCollisionEnter(Collision col) {
            if (gc.gameState != GameState.Play) {
                return;
            }
            if (col.collider.GetComponent<Obstacle>() != null) {
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.Cones) {
                    // The push is scaled by currentSpeed before the speed cut, so faster hits
                    // throw cones farther.
                    col.collider.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward.normalized * conePushPower * currentSpeed, col.contacts[0].point);
                    currentSpeed *= coneInstantSpeedMultiplier;
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.WaterBarrel) {
                    waterTimer = waterDuration;
                    Destroy(col.collider.gameObject);
                    currentSpeed *= waterSpeedMultiplier;
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.Tires) {
                    col.collider.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward.normalized * tirePushPower * currentSpeed, col.contacts[0].point);
                    currentSpeed *= tiresInstantSpeedMultiplier;
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.SpeedBoost) {
                    Destroy(col.collider.gameObject);
                    speedBoostTimer = speedBoostDuration;
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.OilPatch) {
                    oilPatchTimer = oilPatchDuration;
                    Destroy(col.collider.gameObject);
                    currentSpeed *= oilPatchSpeedMultiplier;
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.Bumper) {
                    // Uses the bumper's own height for the car's position, so the push is
                    // horizontal, from the bumper toward the car.
                    rb.AddForce((new Vector3(transform.position.x, col.transform.position.y, transform.position.z) - col.transform.position).normalized * bumperPushPower);
                    // Speed is zeroed and disabledTimer set, so the physics push alone moves the
                    // car for a quarter second.
                    currentSpeed = 0F;
                    gc.PlaySound("Bumper");
                    disabledTimer = bumperDisableControlTime;
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.CoinGold) {
                    Destroy(col.collider.gameObject);
                    gc.coinCounter++;
                    gc.coinScore += coinGoldScore;
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.CoinSilver) {
                    Destroy(col.collider.gameObject);
                    gc.coinCounter++;
                    gc.coinScore += coinSilverScore;
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.Explosive) {
                    // An already-exploding barrel is not pushed. The push direction is away from
                    // the car and not normalized, so its strength grows with the horizontal
                    // distance between centres.
                    if (!col.gameObject.GetComponent<ExplosiveControl>().exploding) {
                        col.collider.GetComponent<Rigidbody>().AddForceAtPosition(
                            (col.transform.position - new Vector3(transform.position.x, col.transform.position.y, transform.position.z)) * explosivePushPower,
                            col.collider.transform.position
                        );
                    }
                    currentSpeed *= explosiveInstantSpeedMultipler;
                    col.collider.GetComponent<ExplosiveControl>().TriggerExplosion(explosiveTimer);
                    gc.PlaySound("Barrel");
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.Spikes) {
                    if (shieldTimer <= 0) {
                        currentSpeed = 0F;
                        gc.PlaySound("Barrel");
                        // Without a shield the car stops and the spikes' child ExplosiveControl
                        // detonates almost at once.
                        col.transform.GetComponentInChildren<ExplosiveControl>().TriggerExplosion(0.01F);
                    }
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.MovingBumper) {
                    rb.AddForce((transform.position - col.transform.position) * explosivePushPower);
                    currentSpeed = 0F;
                    CrashCar();
                    gc.PlaySound("Barrel");
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.FallingRoad) {
                    // Every sibling FallingRoad segment under the same parent wobbles endlessly
                    // and then sinks 10 units over 1 second, with its tween destroying it at the
                    // end. The random delay staggers the drops.
                    foreach(Transform item in col.transform.parent) {
                        if(item.GetComponent<Obstacle>() != null && item.GetComponent<Obstacle>().obstacleType == ObstacleType.FallingRoad) {
                            LeanTween.rotateY(item.gameObject, 5, 0.1F).setLoopPingPong(-1);
                            LeanTween.moveLocalY(item.gameObject, -10, 1).setDelay(fallingRoadTime + Random.Range(0F, 0.2F)).setEaseInSine().setDestroyOnComplete(true);
                        }
                    }
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.Rocket) {
                    gc.PlaySound("Rocket");
                    // The spline is built from the path's points and starts at the ratio nearest
                    // the car, so hitting a rocket mid-path skips the earlier part. The rocket
                    // object is then removed.
                    currentSpline = new LTSpline(col.gameObject.GetComponent<LeanTweenPath>().vec3);
                    splineRatio = currentSpline.ratioAtPoint(transform.position);
                    Destroy(col.collider.gameObject);
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.Shocker) {
                    Destroy(col.collider.gameObject);
                    shockerTimer = shockerDuration;
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.SnowChains) {
                    Destroy(col.collider.gameObject);
                    snowChainsTimer = snowChainsDuration;
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.SnowSpikes) {
                    CrashCar();
                    gc.PlaySound("Barrel");
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.Shield) {
                    Destroy(col.collider.gameObject);
                    shieldTimer = shieldDuration;
                    gc.PlaySound("Shield");
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.FloatingWheels) {
                    Destroy(col.collider.gameObject);
                    floatingWheelsTimer = floatingWheelDuration;
                    gc.PlaySound("Shield");
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.WaterMine) {
                    gc.PlaySound("Barrel");
                    col.transform.GetComponent<ExplosiveControl>().TriggerExplosion(0.01F);
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.RoadRazor) {
                    CrashCar();
                    gc.PlaySound("Barrel");
                }
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.WhirlPool) {
                    CrashCar();
                    gc.PlaySound("Barrel");
                }
            }
            if (col.collider.GetComponent<DrivingSurface>() != null) {
                if (col.collider.GetComponent<DrivingSurface>().drivingSurfaceType == DrivingSurfaceType.Road) {
                    currentRoadSurface = DrivingSurfaceType.Road;
                    currentTurnSpeed = roadTurningAnglePerSecond;
                    targetSpeed = roadSpeed;
                }
                if (col.collider.GetComponent<DrivingSurface>().drivingSurfaceType == DrivingSurfaceType.Dirt) {
                    currentRoadSurface = DrivingSurfaceType.Dirt;
                    currentTurnSpeed = dirtTurningAnglePerSecond;
                    targetSpeed = dirtSpeed;
                }
                if (col.collider.GetComponent<DrivingSurface>().drivingSurfaceType == DrivingSurfaceType.Grass) {
                    currentRoadSurface = DrivingSurfaceType.Grass;
                    currentTurnSpeed = grassTurningAnglePerSecond;
                    targetSpeed = grassSpeed;
                }
                if (col.collider.GetComponent<DrivingSurface>().drivingSurfaceType == DrivingSurfaceType.Ice) {
                    currentRoadSurface = DrivingSurfaceType.Ice;
                    // Snow chains give road turning and dirt speed on ice instead of the ice
                    // values.
                    if (snowChainsTimer > 0F) {
                        currentTurnSpeed = roadTurningAnglePerSecond;
                        targetSpeed = dirtSpeed;
                    } else {
                        currentTurnSpeed = iceTurningAnglePerSecond;
                        targetSpeed = iceSpeed;
                    }
                }
                if (col.collider.GetComponent<DrivingSurface>().drivingSurfaceType == DrivingSurfaceType.Gravel) {
                    currentRoadSurface = DrivingSurfaceType.Gravel;
                    currentTurnSpeed = gravelTurningAnglePerSecond;
                    targetSpeed = gravelSpeed;
                }
                if (col.collider.GetComponent<DrivingSurface>().drivingSurfaceType == DrivingSurfaceType.FinishLine) {
                    currentRoadSurface = DrivingSurfaceType.FinishLine;
                    currentTurnSpeed = roadTurningAnglePerSecond;
                    targetSpeed = roadSpeed;
                    // The finish line resets road values before GameControl.CompleteLevel is
                    // called.
                    gc.CompleteLevel();
                }
                if (col.collider.GetComponent<DrivingSurface>().drivingSurfaceType == DrivingSurfaceType.Water) {
                    currentRoadSurface = DrivingSurfaceType.Water;
                    currentTurnSpeed = grassTurningAnglePerSecond;
                    targetSpeed = grassSpeed;
                    // Water uses the grass values but crashes the car unless floating wheels are
                    // active.
                    if (floatingWheelsTimer <= 0) {
                        CrashCar();
                    }
                }

                if (waterTimer > 0F) {
                    targetSpeed *= waterSpeedMultiplier;
                    currentTurnSpeed *= waterSteeringMultiplier;
                }

                if (speedBoostTimer > 0F) {
                    targetSpeed *= speedBoostMutiplier;
                }

                if (oilPatchTimer > 0F) {
                    targetSpeed *= oilPatchSpeedMultiplier;
                    currentTurnSpeed *= oilPatchSteeringMultiplier;
                }
            }
        }

        /// <summary>
        /// Runs even outside Play, unlike the collision handlers.
        /// </summary>
        void OnTriggerEnter(Collider col) {
            if (col.GetComponent<Obstacle>() != null) {
                if (col.GetComponent<Obstacle>().obstacleType == ObstacleType.MovingBumper) {
                    // The bumper slides 6 units along its forward axis. Disabling its trigger
                    // stops it from firing again.
                    LeanTween.move(col.gameObject, col.transform.position + col.transform.forward.normalized * 6, pushBumperMoveTime).setEaseInOutSine();
                    col.enabled = false;
                }
                if (col.GetComponent<Obstacle>().obstacleType == ObstacleType.Mine) {
                    gc.PlaySound("Mine");
                    // While the arming spin tween runs, isTweening is true, so re-entering the
                    // mine does not schedule a second detonation.
                    if (!LeanTween.isTweening(col.gameObject)) {
                        LeanTween.delayedCall(mineTimer, () => {
                            // The integer Random.Range excludes 3, so the sound name is
                            // "Explosive1" or "Explosive2".
                            gc.PlaySound("Explosive" + Random.Range(1, 3));
                            GameObject explosion = Instantiate(explosionPrefab, col.transform.position, Quaternion.Euler(Vector3.zero));
                            Destroy(explosion, 3);
                            // Distance is measured at detonation time, so driving beyond
                            // mineDistance within mineTimer avoids the crash.
                            if (Vector3.Distance(col.transform.position, transform.position) < mineDistance && shieldTimer <= 0) {
                                CrashCar();
                            }
                            Destroy(col.gameObject);
                        });
                        LeanTween.rotateAround(col.gameObject, Vector3.up, 360, mineTimer);
                    }
                }
                if (col.GetComponent<Obstacle>().obstacleType == ObstacleType.SnowSpikes) {
                    gc.PlaySound("Mine");
                    if (!LeanTween.isTweening(col.gameObject)) {
                        LeanTween.delayedCall(snowSpikeShootingDelay, () => {
                            gc.PlaySound("Missile");
                            // The spikes are shot and their parent object destroyed after
                            // snowSpikeShootingDelay.
                            col.GetComponentInParent<SnowSpikesControl>().ShootSpikes();
                            Destroy(col.GetComponentInParent<SnowSpikesControl>().gameObject);
                        });
                        LeanTween.rotateAround(col.gameObject, Vector3.up, 360, snowSpikeShootingDelay);
                    }
                }
                if  (col.GetComponent<Obstacle>().obstacleType == ObstacleType.Teleport) {
                    // The car jumps to the pose of the teleport's child named "Exit", and controls
                    // lock for teleportDisabledTime, leaving currentSpeed unchanged.
                    transform.position = col.transform.Find("Exit").position;
                    transform.rotation = col.transform.Find("Exit").rotation;
                    disabledTimer = teleportDisabledTime;
                }
                if (col.GetComponent<Obstacle>().obstacleType == ObstacleType.Laser) {
                    if (shieldTimer <= 0f) {
                        currentSpeed = 0f;
                        CrashCar();
                        gc.PlaySound("Laser");
                    }
                }
            }
        }

        // Pull towards whirlpool
        void OnTriggerStay(Collider col) {
            // Moves the transform directly toward the whirlpool's centre, vertical component
            // included, by whirlPoolPullSpeed scaled by the frame time on each physics step inside
            // the trigger. A WhirlPool collision crashes the car.
            if (col.GetComponent<Obstacle>() != null) {
                if (col.GetComponent<Obstacle>().obstacleType == ObstacleType.WhirlPool) {
                    transform.position = transform.position + (col.transform.position - transform.position).normalized * whirlPoolPullSpeed * Time.deltaTime;
                }
            }
        }

        void OnCollisionStay(Collision col) {
            if (gc.gameState != GameState.Play) {
                return;
            }
            // Any ongoing contact marks the car grounded. These updates stop outside Play, so the
            // flag keeps its last value after a crash.
            grounded = true;
        }

        void OnCollisionExit(Collision col) {
            if (gc.gameState != GameState.Play) {
                return;
            }
            // Leaving any collider clears grounded until the next contact stay sets it again.
            grounded = false;
        }
    }
}
