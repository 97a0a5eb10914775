// Stand-in for the Unity engine (UnityEngine): AudioClip, AudioSource and ParticleSystem that record what was asked of them. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;

        /// <summary>length = lengthSamples / frequency.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public class AudioSource : Behaviour
    {
        bool m_playing;
        double m_playStart;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }

        /// <summary>Stand-in only: every PlayOneShot call, in order.</summary>
        public List<(AudioClip clip, float volume)> oneShots = new List<(AudioClip clip, float volume)>();
        /// <summary>Stand-in only: number of Play() calls.</summary>
        public int playCount;

        /// <summary>True after Play() until Stop()/Pause(), or until a non-looping clip's length has elapsed (real time).</summary>
        public bool isPlaying => m_playing && (loop || clip == null || Time.s_real - m_playStart < clip.length);

        public void Play() { playCount++; m_playing = true; m_playStart = Time.s_real; }
        public void Stop() => m_playing = false;
        public void Pause() => m_playing = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => oneShots.Add((clip, volumeScale));
    }

    public class ParticleSystem : Component
    {
        /// <summary>Stand-in only: number of Play() calls.</summary>
        public int playCount;

        public float time { get; set; }

        public void Play() => Play(true);
        public void Play(bool withChildren) { playCount++; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { }
        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
        {
            time = restart ? t : time + t;
        }
    }
}
