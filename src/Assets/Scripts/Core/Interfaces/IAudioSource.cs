using UnityEngine;

namespace Assets.Scripts.Core.Interfaces
{
    /// <summary>
    /// What the music and the sound effects players have in common.
    /// </summary>
    public interface IAudioSource
    {
        void SetVolume(float volume = 0f);

        float GetVolume();

        void Stop();

        void Continue();

        void Play(string nameAudioClip);

        void Play(AudioClip audioClipForPlay);

        void SwitchVolume();
    }
}
