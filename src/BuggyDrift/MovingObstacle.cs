using UnityEngine;

namespace BuggyDrift {
    public class MovingObstacle : MonoBehaviour {

        public Vector3 finalPositionOffSet;
        public float timeToMove;

        // Use this for initialization
        void Start() {
            // Moves to start plus offset and back forever (-1), each leg taking timeToMove
            // seconds.
            LeanTween.moveLocal(gameObject, transform.localPosition + finalPositionOffSet, timeToMove).setLoopPingPong(-1).
                setEaseInOutSine();

        }

        // Update is called once per frame
        void Update() {

        }
    }
}
