// Stand-in for the Unity engine (UnityEngine): AudioClip and AudioSource as plain objects; nothing is heard, a source plays along the simulated clock and can be paused. Part of stubs/, see README.md.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        int samples;
        int frequency;

        AudioClip() { }

        public float length { get { return frequency <= 0 ? 0f : (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.frequency = frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        bool started;
        float playStartTime;
        float pausedAt = -1f;

        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public float volume = 1f;

        // Seconds of the clip played since Play, at the source's pitch.
        float Elapsed { get { return ((pausedAt >= 0f ? pausedAt : Time.time) - playStartTime) * pitch; } }

        /// <summary>Playing from Play on, until a non-looping clip's length has passed.</summary>
        public bool isPlaying
        {
            get { return started && pausedAt < 0f && clip != null && isActiveAndEnabled && (loop || Elapsed < clip.length); }
        }

        /// <summary>Position in the clip, in seconds; wraps by the clip's length when looping.</summary>
        public float time
        {
            get
            {
                if (!isPlaying && !(started && pausedAt >= 0f)) return 0f;
                return loop && clip.length > 0f ? Elapsed % clip.length : Elapsed;
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            started = true;
            playStartTime = Time.time;
            pausedAt = -1f;
        }

        public void Stop() { started = false; pausedAt = -1f; }

        /// <summary>Holds the clip where it is: not playing, its time kept, until UnPause.</summary>
        public void Pause() { if (started && pausedAt < 0f) pausedAt = Time.time; }

        public void UnPause()
        {
            if (pausedAt < 0f) return;
            playStartTime += Time.time - pausedAt;
            pausedAt = -1f;
        }
    }
}
