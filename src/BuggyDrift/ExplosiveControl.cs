/*
 * Handles an explosive. TriggerExplosion arms it once, and after a delay it crashes the car if the
 * car is near, sets off neighbouring explosives and removes itself. Colliding with an explosive
 * obstacle arms that one with the car's explosiveTimer.
 */
using UnityEngine;

namespace BuggyDrift
{
    public class ExplosiveControl : MonoBehaviour
    {

        VehicleControl vc;
        public bool exploding;
        public GameObject explosionPrefab;

        // Use this for initialization
        void Start()
        {
            vc = FindObjectOfType<VehicleControl>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void TriggerExplosion(float explosiveTimer)
        {
            // exploding blocks a second schedule, which also stops the chain below from re-arming
            // this one.
            if (!exploding)
            {
                LeanTween.delayedCall(explosiveTimer, () =>
                {
                    // Random.Range with ints excludes 3, so the sound is Explosive1 or Explosive2.
                    FindObjectOfType<GameControl>().PlaySound("Explosive" + Random.Range(1, 3));
                    if (Vector3.Distance(this.transform.position, vc.transform.position) < vc.explosiveDistance)
                    {
                        vc.CrashCar();
                        vc.rb.AddExplosionForce(1000, this.transform.position, vc.explosiveDistance * 3);
                    }
                    ExplosiveControl[] explosiveControls = FindObjectsOfType<ExplosiveControl>();
                    for (int i = 0; i < explosiveControls.Length; i++)
                    {

                        if (Vector3.Distance(this.transform.position, explosiveControls[i].transform.position) < vc.explosiveDistance)
                        {
                            // Neighbours within explosiveDistance go off a quarter second later,
                            // so a cluster detonates in a ripple.
                            explosiveControls[i].TriggerExplosion(.25f);
                        }
                    }
                    // The effect object outlives this explosive and is removed after 3 seconds.
                    GameObject go = Instantiate(explosionPrefab, this.transform.position, Quaternion.Euler(Vector3.zero));
                    Destroy(go, 3f);
                    Destroy(this.gameObject);
                });

                exploding = true;
            }
        }

        private void OnCollisionEnter(Collision col)
        {
            if (col.collider.GetComponent<Obstacle>() != null)
            {
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.Explosive)
                {
                    col.collider.GetComponent<ExplosiveControl>().TriggerExplosion(vc.explosiveTimer);
                }
            }
        }
    }
}
