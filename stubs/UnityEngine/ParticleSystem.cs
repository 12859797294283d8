// Stand-in for UnityEngine.ParticleSystem (Unity engine): no particles are drawn; it keeps its play
// state (playing from when it wakes), its emission settings and a count of what it emitted.

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, nothing is simulated here: the emission rate spawns no particles,
    /// particleCount grows only through Emit until Clear, and particles never expire.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        public bool enableEmission = true;
        public float emissionRate = 10;
        public int particleCount;
        bool playing;

        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float value) => new MinMaxCurve { constant = value };
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public MinMaxCurve rateOverTime
            {
                get { return system.emissionRate; }
                set { system.emissionRate = value.constant; }
            }
        }

        public EmissionModule emission => new EmissionModule { system = this };
        public bool isPlaying => playing;
        public bool isStopped => !playing;

        internal override void OnWake()
        {
            if (playOnAwake) playing = true;
        }

        public void Play(bool withChildren = true) => Each(withChildren, p => p.playing = true);

        public void Stop(bool withChildren = true) => Each(withChildren, p => p.playing = false);

        public void Clear(bool withChildren = true) => Each(withChildren, p => p.particleCount = 0);

        public void Emit(int count) => particleCount += count;

        void Each(bool withChildren, System.Action<ParticleSystem> action)
        {
            action(this);
            if (!withChildren) return;
            foreach (Transform child in transform)
                foreach (ParticleSystem p in child.gameObject.GetComponents<ParticleSystem>()) p.Each(true, action);
        }
    }
}
