// Stand-in for the game engine's audio: clips and sources that keep their state; no sound device (a source
// logs the clip it starts).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float time;
        internal readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            time = 0f;
            isPlaying = true;
            EngineHost.Log.WriteLine("audio: " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        public void Pause() { isPlaying = false; }

        /// <summary>
        /// volumeScale is ignored and nothing plays; the clip is only recorded, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShots.Add(clip); }

        internal override void Tick(float dt)
        {
            if (!isPlaying) return;
            time += dt;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else Stop();
        }
    }
}
