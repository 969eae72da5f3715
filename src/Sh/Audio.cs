/*
 * Keeps one persistent music player along with the sound and music on/off flags that other scripts
 * check. The first instance to wake becomes the shared static instance and survives scene loads.
 * Any later copy destroys its own GameObject. Both flags start at 0 (off) until SetBools copies
 * them from stored settings. Toggling changes only these in-memory flags, and toggling music also
 * starts or stops the attached AudioSource.
 */
using UnityEngine;

namespace Sh
{
    namespace Generic
    {
        public class Audio : MonoBehaviour
        {
            public static Audio _audio;

            AudioSource source;

            /// <summary>
            /// Flags hold 1 for on and 0 for anything else; the Is...Enabled methods compare
            /// against 1.
            /// </summary>
            int soundEnabled;
            int musicEnabled;

            void Awake()
            {
                if (_audio == null)
                {
                    DontDestroyOnLoad(gameObject);
                    _audio = this;
                    source = GetComponent<AudioSource>();
                    DontDestroyOnLoad(source);
                }
                else if (_audio != this)
                {
                    Destroy(gameObject);
                }
            }

            public void SetBools()
            {
                soundEnabled = Jaltetec.Game.BinaryStorage._storage.soundEnabled ? 1 : 0;
                musicEnabled = Jaltetec.Game.BinaryStorage._storage.musicEnabled ? 1 : 0;
            }

            public bool IsSoundEnabled()
            {
                return soundEnabled == 1;
            }

            public bool IsMusicEnabled()
            {
                return musicEnabled == 1;
            }

            public void ToggleSound()
            {
                // The flag is flipped first, so the touch sound plays only when sound has just
                // been turned on. SingleSound checks this same flag again before playing.
                SetSoundEnabled(!IsSoundEnabled());

                if (IsSoundEnabled())
                {
                    SingleSound._sound.PlaySound(SingleSound.SOUND_TOUCH);
                }
            }

            public void ToggleMusic()
            {
                SetMusicEnabled(!IsMusicEnabled());

                if (IsMusicEnabled())
                {
                    PlayMusic();
                }
                else
                {
                    StopSound();
                }
            }

            public void SetSoundEnabled(bool enable)
            {
                soundEnabled = enable ? 1 : 0;
            }

            public void SetMusicEnabled(bool enable)
            {
                musicEnabled = enable ? 1 : 0;
            }

            public void PlayMusic()
            {
                if (IsMusicEnabled())
                {
                    // Stopping first makes Play restart the clip from its beginning even if it was
                    // already playing.
                    source.Stop();
                    source.Play();
                }
            }

            public void StopSound()
            {
                source.Stop();
            }
        }
    }
}
