// Stand-in for UnityEngine.AudioClip (Unity engine): a named, silent clip.

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }
}
