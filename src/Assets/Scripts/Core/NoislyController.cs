/*
 * Plays short sound effects through one AudioSource whose GameObject persists across scenes. The
 * first instance is kept as Initiates, and later copies remove their component. Clips are grouped
 * under names in audioClips. Callers ask for a group by name, and a random clip from it replaces
 * whatever was playing. The effect volume is restored from PrefabController in Awake and saved
 * back on every change.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core.Interfaces;
using Assets.Scripts.Core.InternalControllers;

namespace Assets.Scripts.Core
{
    [RequireComponent(typeof(AudioSource))]
    public class NoislyController : MonoBehaviour, IAudioSource
    {
        AudioSource _audioSourceNoisly;

        [System.Serializable]
        public class AudioClips
        {
            public List<AudioClip> audioClips;
            public string name = "Click";
        }

        public List<AudioClips> audioClips;

        static NoislyController initiates = null;
        public static NoislyController Initiates
        {
            get
            {
                return initiates;
            }

            set
            {
                initiates = value;
            }
        }

        private void Awake()
        {
            if (initiates == null)
            {
                initiates = this;
            }
            else if (!initiates.Equals(this))
            {
                Destroy(this);
                return;
            }

            DontDestroyOnLoad(initiates);
            init();
        }

        protected void init()
        {
            _audioSourceNoisly = GetComponent<AudioSource>();
            SetVolume(PrefabController.GetNoislyVolume());
        }

        // Use this for initialization
        void Start()
        {


        }

        public void SetVolume(float volume = 0f)
        {
            _audioSourceNoisly.volume = volume;
            PrefabController.SetNoislyVolume(volume);
        }

        public float GetVolume()
        {
            return _audioSourceNoisly.volume;
        }

        public void Stop()
        {
            _audioSourceNoisly.Stop();
        }

        public void Continue()
        {
            _audioSourceNoisly.Play();
        }

        public void Play(string nameAudioClip)
        {
            // The first group with a matching name is used. An unknown name, or a group with no
            // clips, plays nothing and leaves the current clip as it was.
            foreach (AudioClips ac in audioClips)
            {
                if (ac.name.Equals(nameAudioClip))
                {
                    int acCount = ac.audioClips.Count;
                    if (acCount == 0)
                    {
                        return;
                    }

                    _audioSourceNoisly.clip = ac.audioClips[Random.Range(0, acCount)];
                    _audioSourceNoisly.Play();
                    return;
                }
            }
        }

        public void Play(AudioClip audioClipForPlay)
        {
            _audioSourceNoisly.clip = audioClipForPlay;
            _audioSourceNoisly.Play();
        }

        public void PlayNoStop(string name)
        {
            // Starts the named sound only when the source is idle, so an effect already playing is
            // not cut off.
            if (!_audioSourceNoisly.isPlaying)
            {
                Play(name);
            }
        }

        public void SwitchVolume()
        {
            // Same toggle as the music: a volume above double.Epsilon becomes 0, and silence
            // becomes 1.
            SetVolume(GetVolume() < double.Epsilon ? 1 : 0);
        }

        public void Play(int nameAudioId, int clipId)
        {
            // Indexes the groups and clips directly with no bounds check, so both ids must fall
            // inside their lists.
            _audioSourceNoisly.clip = audioClips[nameAudioId].audioClips[clipId];
            _audioSourceNoisly.Play();
        }
    }
}
