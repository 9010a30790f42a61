/*
 * Plays music and one-shot sounds by clip name, and stores the music and sound on/off switches in
 * PlayerPrefs under "music" and "sound". Each music clip gets a child GameObject with its own
 * AudioSource, named after the clip and kept in musicList, so later calls find, reuse or stop it
 * by name. Sounds go through AudioSource.PlayClipAtPoint and leave nothing to track. The button
 * helpers read the stored switch and either show it on an NGUI or 2D Toolkit sprite, or flip it
 * and show the new state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Torronor
{
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager ins;
        public bool debugLevel;

        [Range(0,1)]
        public float volume = 1;
        [Range(0,1)]
        public float volumeMusic = 1;

        public List<AudioClip> musics;
        public List<AudioClip> sounds;

        /// <summary>
        /// One AudioSource per music clip played so far; this class never removes entries, so a
        /// replayed clip reuses its source.
        /// </summary>
        private List<AudioSource> musicList = new List<AudioSource>();

        /// <summary>
        /// Finds the scene's SoundManager on first use and caches it; while none exists it returns
        /// null and searches again on the next access.
        /// </summary>
        public static SoundManager Instance
		{
			get
			{
				if(ins == null)
				{
					ins = (SoundManager)FindObjectOfType(typeof(SoundManager));
				}
				
				return ins;
			}
		}

        /// <summary>
        /// Loops the track and stops other music first, because isReload is false.
        /// </summary>
        public void PlayMusic(string musicName)
        {
            PlayMusic(musicName, true);
        }

        public void PlayMusic(string musicName, bool isLoop)
        {
            PlayMusic(musicName, false, isLoop);
        }

        /// <summary>
        /// isReload false stops every tracked music source before this one starts; true leaves them
        /// playing so tracks can overlap. Does nothing when music is off or no clip has the name;
        /// SingleOrDefault throws if two clips share it.
        /// </summary>
        public void PlayMusic(string musicName, bool isReload, bool isLoop)
        {
            if(!IsMusicOn)
            {
                if(debugLevel)
                {
                    Debug.Log("[SoundManager.class] - Is Music Off : "  + musicName);
                }
                
                return;
            }

            var clipMusic = musics.SingleOrDefault(d => d.name == musicName);
            if(clipMusic == null)
            {
                return;
            }

			if(musicList.Count > 0 && isReload == false)
            {
                foreach(AudioSource music in musicList)
                {
                    music.Stop();
                }
            }

            // The lookup works because sources are named after their clip when they are created
            // below.
            var mus = musicList.SingleOrDefault(d => d.name == clipMusic.name);

            if(mus != null)
            {
                // A source that is already playing keeps its loop flag; a stopped one restarts
                // with the new one. Its volume stays at the value it was given when created.
                if(mus.isPlaying == false)
                {
                    mus.Play();
                    mus.loop = isLoop;
                }

                return;
            }

            // AudioSource.name is this GameObject's name, which PlayMusic and StopMusic compare
            // against.
            GameObject audioObject = new GameObject(clipMusic.name);
            audioObject.AddComponent<AudioSource>();
            audioObject.transform.parent = this.transform;

            AudioSource audioSource = audioObject.GetComponent<AudioSource>();
            audioSource.clip = clipMusic;
            audioSource.loop = isLoop;
            audioSource.volume = volumeMusic;
            audioSource.Play();

            musicList.Add(audioSource);
        }

        /// <summary>
        /// An unknown name does nothing.
        /// </summary>
        public void StopMusic(string music)
        {
            if(musicList.Count > 0)
            {
                var mus = musicList.SingleOrDefault(d => d.name == music);

                if(mus != null)
                {
                    mus.Stop();
                }
            }
        }

        public void StopAllMusic()
        {
            if(musicList.Count > 0)
            {
                foreach(AudioSource music in musicList)
                {
                    music.Stop();
                }
            }
        }

        public void MusicOn()
        {
            PlayerPrefs.SetInt("music", 1);
        }

        /// <summary>
        /// MusicOn only stores the flag; music starts again on the next PlayMusic call.
        /// </summary>
        public void MusicOff()
        {
            StopAllMusic();
            PlayerPrefs.SetInt("music", 0);
        }

        public bool IsMusicOn{
            get{
                // GetInt returns 0 for a missing key, so music counts as off until MusicOn stores
                // 1.
                return PlayerPrefs.GetInt("music") == 1 ? true : false;
            }
        }

        public void PlaySound(string soundName)
        {
            PlaySound(soundName, Vector3.zero, volume);
        }

        public void PlaySound(string soundName, float volume)
        {
            PlaySound(soundName, Vector3.zero, volume);
        }

        /// <summary>
        /// PlayClipAtPoint creates a temporary source at this world position; the shorter overloads
        /// pass the origin.
        /// </summary>
        public void PlaySound(string soundName, Vector3 position, float volume)
        {
            if(!IsSoundOn)
            {
                if(debugLevel)
                {
                    Debug.Log("[SoundManager.class] - Is Sound Off : "  + soundName);
                }
                
                return;
            }

            var sound = sounds.SingleOrDefault(d => d.name == soundName);

            AudioSource.PlayClipAtPoint(sound, position, volume);
        }

        public void SoundOn()
        {
            PlayerPrefs.SetInt("sound", 1);
        }

        public void SoundOff()
        {
            PlayerPrefs.SetInt("sound", 0);
        }

        public bool IsSoundOn{
            get{
                // Like IsMusicOn, sound reads as off until SoundOn has stored 1.
                return PlayerPrefs.GetInt("sound") == 1 ? true : false;
            }
        }

        /// <summary>
        /// Shows the stored sound switch without changing it; writing back the value just read
        /// stores a missing key as 0.
        /// </summary>
        public void ChangeStatusSoundNGUI(UISprite buttonNg, string active, string deactive)
        {
            if(Instance.IsSoundOn)
            {
                buttonNg.spriteName = active;
                Instance.SoundOn();
            }
            else
            {
                buttonNg.spriteName = deactive;
                Instance.SoundOff();
            }
        }

        public void ChangStatusSoundToolKit2D(tk2dSprite buttonTK, string active, string deactive)
        {
            if(Instance.IsSoundOn)
            {
                buttonTK.SetSprite(active);
                Instance.SoundOn();
            }
            else
            {
                buttonTK.SetSprite(deactive);
                Instance.SoundOff();
            }
        }

        /// <summary>
        /// Toggles sound: when it is on, shows the deactive sprite and turns sound off, and the
        /// reverse when it is off.
        /// </summary>
        public void ChangeButtonSoundNGUI(UISprite buttonNg, string active, string deactive)
        {
            if(Instance.IsSoundOn)
            {
                buttonNg.spriteName = deactive;
                Instance.SoundOff();
            }
            else
            {
                buttonNg.spriteName = active;
                Instance.SoundOn();
            }
        }

        public void ChangeButtonSoundToolKit2D(tk2dSprite buttonTK, string active, string deactive)
        {
            if(Instance.IsSoundOn)
            {
                buttonTK.SetSprite(deactive);
                Instance.SoundOff();
            }
            else
            {
                buttonTK.SetSprite(active);
                Instance.SoundOn();
            }
        }

        /// <summary>
        /// Music version of ChangeStatusSoundNGUI; when the switch reads off, MusicOff also stops
        /// every tracked music source.
        /// </summary>
        public void ChangeStatusMusicNGUIStart(UISprite buttonNg, string active, string deactive)
        {
            if(Instance.IsMusicOn)
            {
                buttonNg.spriteName = active;
                Instance.MusicOn();
            }
            else
            {
                buttonNg.spriteName = deactive;
                Instance.MusicOff();
            }
        }

        public void ChangeStatusMusicToolKit2DStart(tk2dSprite buttonTK, string active, string deactive)
        {
            if(Instance.IsMusicOn)
            {
                buttonTK.SetSprite(active);
                Instance.MusicOn();
            }
            else
            {
                buttonTK.SetSprite(deactive);
                Instance.MusicOff();
            }
        }

        /// <summary>
        /// Toggles music the same way; turning it off stops all tracked music.
        /// </summary>
        public void ChangeButtonMusicNGUI(UISprite buttonNg, string active, string deactive)
        {
            if(Instance.IsMusicOn)
            {
                buttonNg.spriteName = deactive;
                Instance.MusicOff();
            }
            else
            {
                buttonNg.spriteName = active;
                Instance.MusicOn();
            }
        }

        public void ChangeButtonMusicToolKit2D(tk2dSprite buttonTK, string active, string deactive)
        {
            if(Instance.IsMusicOn)
            {
                buttonTK.SetSprite(deactive);
                Instance.MusicOff();
            }
            else
            {
                buttonTK.SetSprite(active);
                Instance.MusicOn();
            }
        }
    }
}
