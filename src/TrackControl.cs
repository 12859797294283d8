using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-track star thresholds, held as data with no behaviour here.
/// </summary>
public class TrackControl : MonoBehaviour
{
    public int driftPointsFor3Stars = 500;
    public float percentageRequiredFor1Star = 30;
    public float percentageRequiredFor2Star = 60;
    public float percentageRequiredFor3Star = 100;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
