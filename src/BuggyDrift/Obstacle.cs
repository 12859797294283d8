using UnityEngine;

namespace BuggyDrift
{
    public class Obstacle : MonoBehaviour
    {
        public ObstacleType obstacleType;
        // Use this for initialization
        void Start()
        {

            // Water mines bob between their position and a local Y of 0.2–0.3, taking 1–1.5 s each
            // way, with no end (-1).
            if (obstacleType == ObstacleType.WaterMine)
            {
                LeanTween.moveLocalY(gameObject, Random.Range(.2f, .3f), Random.Range(1f, 1.5f)).setLoopPingPong(-1).setEaseInOutSine();
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
