/*
 * Plays short sound effects from one persistent AudioSource, chosen by the integer ids below. Like
 * Audio, the first instance becomes the static _sound and survives scene loads, while duplicates
 * destroy themselves. Start loads one clip from Resources for each name in
 * Game.Strings.AudioClips. PlaySound does nothing while Audio reports sound as disabled, so
 * Audio._audio must exist before any sound is requested.
 */
using UnityEngine;
using Jaltetec;
using Game = Jaltetec.Game;

namespace Sh
{
    namespace Generic
    {
        public class SingleSound : MonoBehaviour
        {

            /// <summary>
            /// Each id is an index into Sounds, so its value must match the position of its name in
            /// Game.Strings.AudioClips.
            /// </summary>
            public const int SOUND_TOUCH = 0;
            public const int SOUND_COLLECT_COIN = 1;
            public const int SOUND_COLLECT_GIFT = 2;
            public const int SOUND_BREAK_GIFT = 3;
            public const int SOUND_JUMP = 4;

            public const int SOUND_SHOOT1 = 5;
            public const int SOUND_SHOOT2 = 6;
            public const int SOUND_SHOOT3 = 7;
            public const int SOUND_SHOOT4 = 8;
            public const int SOUND_SHOOT5 = 9;

            public const int SOUND_PLAYER_HURT = 10;
            public const int SOUND_PLAYER_DEATH = 11;
            public const int SOUND_LEVEL_FAILED = 12;
            public const int SOUND_LEVEL_SUCCESS = 13;
            public const int SOUND_GAME_COMPLETE = 14;

            public const int SOUND_KNIGHT_DEATH = 15;
            public const int SOUND_KNIGHT_ATTACK = 16;

            public const int SOUND_DRAGON_HURT = 17;
            public const int SOUND_DRAGON_DEATH = 18;
            public const int SOUND_DRAGON_ATTACK = 19;

            public const int SOUND_EXPLOSION = 20;
            public const int SOUND_CHECKPOINT = 21;

            public static SingleSound _sound;

            AudioSource source;
            AudioClip[] Sounds;

            void Awake()
            {
                if (_sound == null)
                {
                    DontDestroyOnLoad(gameObject);
                    _sound = this;
                    source = GetComponent<AudioSource>();
                    DontDestroyOnLoad(source);
                }
                else if (_sound != this)
                {
                    Destroy(gameObject);
                }
            }

            public void Start()
            {
                InitSounds();
            }

            void InitSounds()
            {
                Sounds = new AudioClip[Game.Strings.AudioClips.Length];

                for (int i = 0; i < Game.Strings.AudioClips.Length; i++)
                {
                    // Resources.Load yields null when no asset with that name exists under a
                    // Resources folder.
                    Sounds[i] = Resources.Load<AudioClip>(Game.Strings.AudioClips[i]);
                }
            }

            public void PlaySound(int Id)
            {
                if (Audio._audio.IsSoundEnabled())
                {
                    // PlayOneShot lets effects overlap on the single source. An id outside the
                    // loaded array throws, and calling before Start has run finds Sounds unset.
                    source.PlayOneShot(Sounds[Id]);
                }
            }

        }
    }
}
