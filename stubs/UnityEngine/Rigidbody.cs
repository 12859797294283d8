// Stand-in for UnityEngine.Rigidbody (Unity engine): no simulation; the body keeps its velocity and
// moves by it each frame, and a force changes the velocity by force / mass over one 1/60 s step.

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float angularDrag = 0.05f;
        public RigidbodyConstraints constraints;

        public void MovePosition(Vector3 position) => transform.position = position;

        public void AddForce(Vector3 force) => velocity += force / mass / 60f;

        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);

        public void AddExplosionForce(float force, Vector3 position, float radius)
        {
            Vector3 away = transform.position - position;
            if (away.magnitude < radius) AddForce(away.normalized * force * (1 - away.magnitude / radius));
        }
    }
}
