/*
 * Plays background music from one AudioSource whose GameObject survives scene loads. The first
 * instance becomes the static Singlethon, and later copies remove their own component. On Awake it
 * restores the saved music volume, picks a random clip from musicClips and plays it. Each volume
 * change is written back through PrefabController.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core.Interfaces;
using Assets.Scripts.Core.InternalControllers;

namespace Assets.Scripts.Core
{
    [RequireComponent(typeof(AudioSource))]
    public class MusicController : MonoBehaviour, IAudioSource
    {
        AudioSource _audioSourceMusic;
        public static MusicController Singlethon = null;

        [System.Serializable]
        public class MusicClips
        {
            public AudioClip AudioClip;
            public string Name = "MainMusic";
        }

        public List<MusicClips> musicClips;

        private void Awake()
        {
            if (Singlethon == null)
            {
                Singlethon = this;
            }
            else if (!Singlethon.Equals(this))
            {
                // Destroy(this) removes only this duplicate component, and the early return skips
                // the init below.
                Destroy(this);
                return;
            }

            DontDestroyOnLoad(Singlethon);
            init();
        }

        protected void init()
        {
            _audioSourceMusic = GetComponent<AudioSource>();
            SetVolume(PrefabController.GetMusicVolume());
            SetClip();
            _audioSourceMusic.Play();
        }

        public void SwitchVolume()
        {
            // Toggles between silent and full: any volume above double.Epsilon, such as 0.4,
            // becomes 0, and 0 becomes 1.
            SetVolume(GetVolume() < double.Epsilon ? 1 : 0);
        }

        public void SetVolume(float volume = 0f)
        {
            _audioSourceMusic.volume = volume;
            PrefabController.SetMusicVolume(volume);
        }

        public float GetVolume()
        {
            return _audioSourceMusic.volume;
        }

        public void Stop()
        {
            _audioSourceMusic.Stop();
        }

        public void Continue()
        {
            _audioSourceMusic.Play();
        }

        public void Play(string nameAudioClip)
        {
            
        }

        void SetClip()
        {
            // Random.Range with ints excludes its upper bound, so any entry can be picked.
            // musicClips needs at least one entry.
            _audioSourceMusic.clip = musicClips[Random.Range(0, musicClips.Count)].AudioClip;
        }

        public void Play(AudioClip audioClipForPlay)
        {
            _audioSourceMusic.clip = audioClipForPlay;
            _audioSourceMusic.Play();
        }
    }
}
