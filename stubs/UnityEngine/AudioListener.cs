// Stand-in for UnityEngine.AudioListener (Unity engine): the master volume.

namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }
}
