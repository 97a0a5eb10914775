using UnityEngine;

namespace SoundFX
{
    /// <summary>
    /// One sound effect. delai is the gap before it plays at full volume again.
    /// </summary>
    [System.Serializable]
    public class Clip
    {
        public SFX name;
        public AudioClip audioClip;
        public int maxPlayNumber;
        public float delai;
        public float nextPlayTime;
        public float volume = 1;
    }
}
