/*
 * Keeps the camera at height 12 above the car's position plus initialOffsetPos, gliding there in
 * Update and jumping there in SnapReset.
 */
using UnityEngine;

namespace BuggyDrift
{
    public class CameraControl : MonoBehaviour
    {

        public Vector3 initialOffsetPos;
        public VehicleControl vc;
        public Vector3 targetPos;

        // Use this for initialization
        void Start()
        {

        }

        public void SnapReset()
        {
            targetPos = vc.transform.position + initialOffsetPos;

            //Only change position
            targetPos = new Vector3(targetPos.x, 12, targetPos.z);
            transform.position = targetPos;
        }

        // Update is called once per frame
        void Update()
        {
            targetPos = vc.transform.position + initialOffsetPos;

            //Only change position
            targetPos = new Vector3(targetPos.x, 12, targetPos.z);

            // Follow speed is three times vc.targetSpeed per second, and five times that while
            // vc.disabledTimer is positive.
            transform.position = Vector3.MoveTowards(transform.position, targetPos, vc.targetSpeed * Time.deltaTime * 3 * (vc.disabledTimer > 0 ? 5 : 1));
        }
    }
}
