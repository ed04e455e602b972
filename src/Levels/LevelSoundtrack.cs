using UnityEngine;

namespace Levels
{
    /// <summary>
    /// The level's song: a run plays it through; in the menu its opening, up to MenuEndTime, plays over and over.
    /// </summary>
    public class LevelSoundtrack : MonoBehaviour
    {
        public AudioSource Source;
        public float MenuEndTime;

        private bool menuMusic;

        public bool IsPlayingMenuMusic
        {
            get { return menuMusic && Source.isPlaying; }
        }

        public float MenuMusicTime
        {
            get { return Source.time; }
        }

        /// <summary>The song's length in seconds.</summary>
        public float Length
        {
            get { return Source.clip.length; }
        }

        public void PlayMenuMusic()
        {
            menuMusic = true;
            Source.pitch = 1f;
            Source.Play();
        }

        public void Play(float pitch)
        {
            menuMusic = false;
            Source.pitch = pitch;
            Source.Play();
        }

        public void Pause()
        {
            Source.Pause();
        }

        public void Resume()
        {
            Source.UnPause();
        }

        public void Stop()
        {
            menuMusic = false;
            Source.Stop();
        }

        void Update()
        {
            if (menuMusic && Source.time >= MenuEndTime)
            {
                Source.Play();
            }
        }
    }
}
