/*
 * Dresses a freshly spawned track by swapping placeholder obstacles for their prefabs; GameControl
 * calls ReplaceCurrentTrack right after it assigns currentTrack.
 */
using UnityEngine;

namespace BuggyDrift
{
    public class ItemReplacement : MonoBehaviour
    {
        public GameObject ExplosivePrefab;
        public GameObject SpikesPrefab;
        public GameObject SnowSpikesPrefab;
        GameControl gc;
        // Use this for initialization
        void Start()
        {
            gc = FindObjectOfType<GameControl>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ReplaceCurrentTrack()
        {
            // Iterating a Transform visits only its direct children, so obstacles nested deeper
            // are left alone.
            foreach (Transform t in gc.currentTrack.transform)
            {
                if (t.GetComponent<Obstacle>() != null)
                {
                    if (t.GetComponent<Obstacle>().obstacleType == ObstacleType.Explosive)
                    {
                        // Each prefab becomes a child of its placeholder at local origin and unit
                        // scale, and the placeholder's mesh is hidden; explosives also get a
                        // random yaw between 0 and 360 degrees.
                        GameObject go = Instantiate(ExplosivePrefab, t);
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.Euler(Vector3.up * Random.Range(0f, 360f));
                        go.transform.localScale = Vector3.one;
                        // The placeholder must have a MeshRenderer here.
                        t.GetComponent<MeshRenderer>().enabled = false;
                    }

                    // On track index 2, spike placeholders keep their own mesh and get no prefab.
                    if (t.GetComponent<Obstacle>().obstacleType == ObstacleType.Spikes && gc.currentTrackInt != 2)
                    {
                        GameObject go = Instantiate(SpikesPrefab, t);
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        go.transform.localScale = Vector3.one;
                        t.GetComponent<MeshRenderer>().enabled = false;
                    }

                    if (t.GetComponent<Obstacle>().obstacleType == ObstacleType.SnowSpikes)
                    {
                        GameObject go = Instantiate(SnowSpikesPrefab, t);
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        go.transform.localScale = Vector3.one;
                        t.GetComponent<MeshRenderer>().enabled = false;
                    }
                }
            }
        }
    }
}
