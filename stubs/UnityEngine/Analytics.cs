// Stand-in for UnityEngine.Analytics.Analytics (Unity Analytics): each custom event is printed.
namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static bool CustomEvent(string customEventName)
        {
            EngineHost.Print("event " + customEventName);
            return true;
        }
    }
}
