/*
 * Plays one-shot sounds by using the AudioClipId value as the index into clips, so clips must
 * follow the enum's order.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class AudioManager : wqGlobalSingletonBehaviour<AudioManager>
    {
        public AudioSource audioSource;
        public AudioClip[] clips;   // по AudioClipId

        public void PlaySound(AudioClipId id)
        {
            audioSource.PlayOneShot(clips[(int)id]);
        }
    }
}
