// Stand-in for GoogleAnalyticsV3 (Google Analytics plugin): each logged screen is printed.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        EngineHost.Print("screen " + title);
    }
}
