// Stand-in for UnityEngine.Debug (Unity engine): Log prints the message.

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print(message == null ? "Null" : message.ToString());
    }
}
