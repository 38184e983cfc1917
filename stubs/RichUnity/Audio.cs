// Stands in for the RichUnity plugin's audio helpers: a clip player and a clip bundle.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Plugins.RichUnity.Audio
{
    [RequireComponent(typeof(AudioSource))]
    public class SoundSource : MonoBehaviour
    {
        public AudioClip SoundClip;

        public void PlaySound()
        {
            var source = GetComponent<AudioSource>();
            if (SoundClip != null) source.clip = SoundClip;
            source.Play();
        }
    }

    public class SoundBundle : MonoBehaviour
    {
        public List<AudioClip> Clips;
    }
}
