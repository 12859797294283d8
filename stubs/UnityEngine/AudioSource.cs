// Stand-in for UnityEngine.AudioSource (Unity engine): nothing is heard; each sound started prints
// `sound NAME` (the clip's name, else the object's). A source paused and played again by the scripts
// within one frame keeps playing and prints nothing.

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool playOnAwake;
        public bool loop;
        bool playing;
        int pausedFrame = -1;

        public bool isPlaying => playing;

        internal override void OnWake()
        {
            if (playOnAwake) Play();
        }

        public void Play()
        {
            bool continuing = pausedFrame == Time.frameCount && EngineHost.inFrame;
            pausedFrame = -1;
            playing = true;
            if (!continuing) EngineHost.Print("sound " + (clip != null ? clip.name : name));
        }

        public void Pause()
        {
            if (playing && EngineHost.inFrame) pausedFrame = Time.frameCount;
            playing = false;
        }

        public void Stop()
        {
            playing = false;
            pausedFrame = -1;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => EngineHost.Print("sound " + clip.name);
    }
}
