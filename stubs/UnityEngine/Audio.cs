// Stand-in for UnityEngine's AudioClip and AudioSource (plays over simulated time) and UnityEngine.Audio.AudioMixer.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        float endTime = -1;
        public AudioClip clip { get; set; }
        public bool isPlaying => !Time.Reached(endTime) && isActiveAndEnabled;
        public void Play() { if (clip != null) Begin(clip); }
        public void PlayOneShot(AudioClip clip) { if (clip != null) Begin(clip); }
        public void Stop() => endTime = -1;
        void Begin(AudioClip c)
        {
            if (!isActiveAndEnabled) return;
            if (Time.time + c.length > endTime) endTime = Time.time + c.length;
        }
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixer : Object
    {
        [System.NonSerialized] readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Accepts any name and returns true; Unity returns false for a parameter the mixer does
        /// not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
