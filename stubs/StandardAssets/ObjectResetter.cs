// Stand-in for Unity Standard Assets' ObjectResetter: after a delay, stops the body and restores its starting rotation.
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class ObjectResetter : MonoBehaviour
    {
        Quaternion originalRotation;

        void Start()
        {
            originalRotation = transform.rotation;
        }

        public void DelayedReset(float delay)
        {
            StartCoroutine(ResetAfter(delay));
        }

        IEnumerator ResetAfter(float delay)
        {
            yield return new WaitForSeconds(delay);
            // The position stays where the caller placed the object.
            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null)
            {
                body.velocity = Vector3.zero;
                body.angularVelocity = Vector3.zero;
            }
            transform.rotation = originalRotation;
        }
    }
}
