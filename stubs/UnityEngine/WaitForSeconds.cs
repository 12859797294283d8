// Stand-in for UnityEngine.WaitForSeconds (Unity engine): counts game time.

namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
