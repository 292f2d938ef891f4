/*
 * Loads songs and sound effects by name and plays them. Songs go through the single global
 * MediaPlayer. Each sound play creates a new SoundEffectInstance, kept in a list. That list caps
 * how many copies of the same sound can be alive at once and lets all of them be paused, resumed
 * or stopped together.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using QuareMex.Support;

namespace QuareMex.Sounds
{
    #region AudioManagerBase
    /// <summary>
    /// Le canzoni (MediaPlayer) e i suoni (SoundEffect) del gioco, per nome.
    /// </summary>
    public class AudioManagerBase
    {
        #region Membri
        readonly Dictionary<string, Song> songs = new Dictionary<string, Song>();
        readonly Dictionary<string, InfoMedia> sounds = new Dictionary<string, InfoMedia>();
        /// <summary>
        /// Each entry pairs the sound's InfoMedia with one instance created from it, so instances
        /// can be counted per sound.
        /// </summary>
        readonly List<KeyValuePair<InfoMedia, SoundEffectInstance>> playing = new List<KeyValuePair<InfoMedia, SoundEffectInstance>>();
        #endregion

        #region Metodi
        public void AddMusic(string path, string name)
        {
            // Adding the same name again replaces the earlier song.
            songs[name] = GameManager2D.Instance.Content.Load<Song>(path);
        }

        public void AddSound(string path, string name)
        {
            // Every sound gets volume 1 and a limit of 10 live copies.
            sounds[name] = new InfoMedia { Sound = GameManager2D.Instance.Content.Load<SoundEffect>(path), DefaultVolume = 1f, MaxBuffer = 10 };
        }

        /// <summary>
        /// Suona l'effetto, se non ce ne sono già MaxBuffer dello stesso in corso.
        /// </summary>
        public void PlaySound(string name)
        {
            // An unknown name throws KeyNotFoundException.
            InfoMedia media = sounds[name];
            // Finished instances are disposed and dropped only here. A sound that has ended stays
            // in the list until the next PlaySound.
            foreach (var stopped in playing.FindAll(p => p.Value.State == SoundState.Stopped))
                stopped.Value.Dispose();
            playing.RemoveAll(p => p.Value.IsDisposed);
            // Copies that are playing or paused both count. With 10 of the same sound alive, the
            // request is dropped silently.
            if (playing.FindAll(p => p.Key == media).Count >= media.MaxBuffer)
                return;

            SoundEffectInstance instance = media.Sound.CreateInstance();
            instance.Volume = media.DefaultVolume;
            instance.Play();
            playing.Add(new KeyValuePair<InfoMedia, SoundEffectInstance>(media, instance));
        }

        public void PauseAllSound()
        {
            // Only playing instances are paused, and PlayAllSoundPaused resumes every paused one.
            foreach (var p in playing)
                if (p.Value.State == SoundState.Playing)
                    p.Value.Pause();
        }

        public void PlayAllSoundPaused()
        {
            foreach (var p in playing)
                if (p.Value.State == SoundState.Paused)
                    p.Value.Resume();
        }

        public void StopAllSound()
        {
            foreach (var p in playing)
            {
                // Each instance is stopped and disposed, and the list is then emptied.
                p.Value.Stop();
                p.Value.Dispose();
            }
            playing.Clear();
        }

        public void PlaySong(string name, bool repeat, float volume)
        {
            // These are global MediaPlayer settings, so they also apply to whatever plays later.
            // Play replaces any current song, and an unknown name throws.
            MediaPlayer.IsRepeating = repeat;
            MediaPlayer.Volume = volume;
            MediaPlayer.Play(songs[name]);
        }

        public MediaState GetStateMediaPlayer()
        {
            return MediaPlayer.State;
        }

        public void PauseMediaPlayer()
        {
            MediaPlayer.Pause();
        }

        public void ResumeMediaPlayer()
        {
            MediaPlayer.Resume();
        }

        public void StopMediaPlayer()
        {
            MediaPlayer.Stop();
        }
        #endregion
    }
    #endregion
}
