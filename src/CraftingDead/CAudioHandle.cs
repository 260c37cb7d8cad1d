namespace CraftingDead
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Plays the game's sounds on one audio source. The clips are not shipped, so each sound is a
    /// placeholder clip named after it.
    /// </summary>
    public class CAudioHandle
    {
        private readonly AudioSource source;
        private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        public CAudioHandle(AudioSource pSource)
        {
            source = pSource;
        }

        public void PlaySound(EPlayerSound pSound)
        {
            Play("Player." + pSound);
        }

        public void PlaySound(EOthersSound pSound)
        {
            Play("Others." + pSound);
        }

        public void PlaySound(EWeaponType pSound)
        {
            Play("Weapon." + pSound);
        }

        private void Play(string pName)
        {
            AudioClip clip;
            if (!clips.TryGetValue(pName, out clip))
            {
                clip = AudioClip.Create(pName, 1, 1, 44100, false);
                clips.Add(pName, clip);
            }
            source.PlayOneShot(clip);
        }
    }
}
