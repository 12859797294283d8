// Stand-in for Unity Standard Assets' CarController: the wheel colliders and the speed of the car's Rigidbody.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public WheelCollider[] m_WheelColliders;
        Rigidbody m_Rigidbody;

        public float CurrentSpeed
        {
            get
            {
                if (m_Rigidbody == null) m_Rigidbody = GetComponent<Rigidbody>();
                return m_Rigidbody == null ? 0f : m_Rigidbody.velocity.magnitude;
            }
        }
    }
}
