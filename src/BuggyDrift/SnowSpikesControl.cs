/*
 * Bursts into eight spikes when it collides with a snow spikes obstacle, then removes itself.
 */
using UnityEngine;

namespace BuggyDrift
{
    public class SnowSpikesControl : MonoBehaviour
    {
        public GameObject shootingSpikePrefab;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ShootSpikes()
        {
            // The spikes fan out at 45 degree steps of yaw, covering the full circle.
            CreateSpike(Vector3.zero);
            CreateSpike(Vector3.up * 45);
            CreateSpike(Vector3.up * 90);
            CreateSpike(Vector3.up * 135);
            CreateSpike(Vector3.up * 180);
            CreateSpike(Vector3.up * 225);
            CreateSpike(Vector3.up * 270);
            CreateSpike(Vector3.up * 315);

            Destroy(gameObject);
        }

        void CreateSpike(Vector3 facingAngle)
        {
            GameObject go = Instantiate(shootingSpikePrefab, this.transform.position, Quaternion.identity);
            go.transform.rotation = Quaternion.Euler(facingAngle);
            // Each spike lasts one second.
            Destroy(go, 1f);
        }

        private void OnCollisionEnter(Collision col)
        {
            if (col.collider.GetComponent<Obstacle>() != null)
            {
                // Only the other collider's Obstacle type is checked, not this object's.
                if (col.collider.GetComponent<Obstacle>().obstacleType == ObstacleType.SnowSpikes)
                {

                    ShootSpikes();
                }
            }
        }
    }
}
