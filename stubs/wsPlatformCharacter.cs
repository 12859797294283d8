// Stand-in for the wsPlatformCharacter platformer controller: respawn point, facing, and grounded state from contacts.
using UnityEngine;

public class wsPlatformCharacter : MonoBehaviour
{
    public enum AnimState { Grounded, Jumping, Falling }

    public AnimState animState = AnimState.Falling;
    Vector3 respawnPosition;
    int contacts;

    public void setRespawnPosition(Vector3 position)
    {
        respawnPosition = position;
    }

    public void respawn()
    {
        transform.position = respawnPosition;
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null)
        {
            body.velocity = Vector3.zero;
            body.angularVelocity = Vector3.zero;
        }
    }

    public void faceRight()
    {
        transform.rotation = Quaternion.Euler(0f, 90f, 0f);
    }

    void OnCollisionEnter(Collision collision)
    {
        contacts++;
        animState = AnimState.Grounded;
    }

    void OnCollisionExit(Collision collision)
    {
        if (contacts > 0) contacts--;
        animState = contacts > 0 ? AnimState.Grounded : AnimState.Falling;
    }

    // A deactivated character's contacts end without OnCollisionExit reaching it.
    void OnDisable()
    {
        contacts = 0;
        animState = AnimState.Falling;
    }
}
