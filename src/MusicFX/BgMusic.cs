/*
 * Serializable pairing of a music track name with its AudioSource and volume.
 */
using UnityEngine;

namespace MusicFX
{
    [System.Serializable]
    public class BgMusic
    {
        public MFX name;
        public AudioSource audioSource;
        public float Volume = 1;
    }
}
