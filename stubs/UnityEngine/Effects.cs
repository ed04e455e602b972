// Stand-in for the Unity engine (UnityEngine): ParticleSystem and Animator as plain objects holding their state; nothing is emitted or animated. Part of stubs/, see README.md.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying { get { return playing; } }

        // Play, Stop and Clear act on the child systems too, as Unity's withChildren default does.
        ParticleSystem[] WithChildren() { return GetComponentsInChildren<ParticleSystem>(true); }

        public void Play()
        {
            foreach (ParticleSystem ps in WithChildren()) ps.playing = true;
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in WithChildren()) ps.playing = false;
        }

        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }

        /// <summary>Back to the default state: the parameters lose the values set.</summary>
        public void Rebind() { parameters.Clear(); }
    }
}
