// Stand-in for Unity's audio (UnityEngine, UnityEngine.Audio): nothing is heard. An AudioSource
// keeps the clips it was asked to play in `played` and stops a non-looping clip after its length;
// a snapshot's TransitionTo records the snapshot and the time on its mixer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1, panStereo;
        public readonly List<AudioClip> played = new List<AudioClip>();
        float left;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null)
                return;
            played.Add(clip);
            isPlaying = true;
            left = clip.length;
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip c, float volumeScale = 1)
        {
            if (c == null)
                return;
            played.Add(c);
            left = isPlaying ? Math.Max(left, c.length) : c.length;
            isPlaying = true;
        }

        internal void Advance(float seconds)
        {
            if (isPlaying && !loop && (left -= seconds) <= 0)
                isPlaying = false;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public AudioMixerSnapshot snapshot;
        public float transitionTime;
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;

        public void TransitionTo(float timeToReach)
        {
            audioMixer.snapshot = this;
            audioMixer.transitionTime = timeToReach;
        }
    }
}
