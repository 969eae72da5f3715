/*
 * Drives one level button on the map. From saved progress it decides whether the level is
 * unlocked, shows either a padlock or the earned stars, and places the map avatar on the current
 * level. Unlocking and avatar placement compare the zero-based LevelToLoad with the stored
 * completedLevel. The displayed label and the scene name use LevelToLoad + 1. Start reads
 * Map._map, which Map assigns in its Awake, and the button answers the OnTouchDown, OnTouchUp and
 * ResetSprite messages that Map sends by name.
 */
using UnityEngine;
using Jaltetec;
using Game = Jaltetec.Game;

namespace Sh
{
    namespace Generic
    {
        public class MapLevel : MonoBehaviour
        {
            public int LevelToLoad;

            /// <summary>
            /// n_Sprite shows with no stars, s_Sprite while pressed, and c_Sprite once any star is
            /// earned.
            /// </summary>
            public Sprite n_Sprite;
            public Sprite s_Sprite;
            public Sprite c_Sprite;

            public GameObject LevelNum;
            GameObject PadLock;

            int CompletedLevel;
            bool CanLoadLevel;
            int StarsEarned;
            GameObject Stars_default;
            GameObject Star1;
            GameObject Star2;
            GameObject Star3;
            MeshRenderer textRenderer;
            SpriteRenderer LevelRenderer;

           void Awake()
            {
                LevelRenderer = GetComponent<SpriteRenderer>();
                textRenderer = LevelNum.GetComponent<MeshRenderer>();

                // Puts the number text on the button sprite's sorting layer at order 10 so it
                // draws above the sprite.
                textRenderer.sortingLayerID = LevelRenderer.sortingLayerID;
                textRenderer.sortingOrder = 10;
            }

            void Start()
            {
                CompletedLevel = Game.BinaryStorage._storage.completedLevel;
                // A level is unlocked when its index is at most the stored count; for example,
                // completedLevel 4 unlocks the levels labelled 1 to 5.
                CanLoadLevel = LevelToLoad <= CompletedLevel;

                // GodMode unlocks every level, but stars and avatar placement still follow the
                // stored values.
                if (Map._map.GodMode)
                {
                    CanLoadLevel = true;

                }

                Initialize();
            }

            void ResetSprite()
            {
                if (StarsEarned > 0)
                {
                    LevelRenderer.sprite = c_Sprite;
                }
                else
                {
                    LevelRenderer.sprite = n_Sprite;
                }
            }

            void Initialize()
            {
                // Stars is indexed by the zero-based level, so it needs an entry for every
                // LevelToLoad used on the map.
                StarsEarned = Game.BinaryStorage._storage.Stars[LevelToLoad];

                ResetSprite();
                LevelNum.GetComponent<TextMesh>().text = (LevelToLoad + 1).ToString();
                // Children are found by these exact names; if one is missing, Find returns null
                // and reading .gameObject throws.
                Stars_default = transform.Find("Stars_default").gameObject;
                Star1 = transform.Find("Star_1").gameObject;
                Star2 = transform.Find("Star_2").gameObject;
                Star3 = transform.Find("Star_3").gameObject;
                PadLock = transform.Find("lock").gameObject;

                if (CanLoadLevel)
                {
                    PadLock.SetActive(false);
                    Stars_default.SetActive(true);
                    LevelNum.SetActive(false);

                    if (StarsEarned > 0)
                    {
                        Star1.SetActive(true);

                        // Two stars shows Star2, and three shows Star2 and Star3. Star children
                        // are only ever activated here, so other counts leave them in their scene
                        // state.
                        if (StarsEarned == 2)
                        {
                            Star2.SetActive(true);
                        }
                        if (StarsEarned == 3)
                        {
                            Star2.SetActive(true);
                            Star3.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Locked levels hide the button sprite itself and show only the padlock.
                    LevelRenderer.enabled = false;
                    LevelNum.SetActive(false);
                    Stars_default.SetActive(false);
                    PadLock.SetActive(true);
                }

                // The avatar goes to the level whose index equals CompletedLevel; the level
                // labelled 18 also takes it when CompletedLevel is 18, one past its index 17.
                if (LevelToLoad + 1 == Game.GameConstants.TOTAL_LEVELS)
                {
                    if (CompletedLevel - 1 == LevelToLoad || CompletedLevel == LevelToLoad)
                    {
                        Map._map.SetAvatarPosition(transform);
                    }
                }
                else
                {
                    if (CompletedLevel == LevelToLoad)
                    {
                        Map._map.SetAvatarPosition(transform);
                    }
                }
            }

            void OnTouchUp()
            {
                // Releasing the touch moves the avatar to this level before loading it; locked
                // levels ignore the release.
                if (CanLoadLevel)
                {
                    Map._map.SetAvatarPosition(transform);

                    LaunchLevel();
                }
            }

            void OnTouchDown()
            {
                if (CanLoadLevel)
                {
                    LevelRenderer.sprite = s_Sprite;
                }
                else
                {
                    Map._map.SetMessage("level " + (LevelToLoad + 1) + " Locked");
                }
            }

            void LaunchLevel()
            {
                // Scene names are "Level" plus the one-based number, opened through the Loading
                // scene; for example, LevelToLoad 0 targets "Level1".
                Game.Scene.SetNextScene("Level" + (LevelToLoad + 1));
                Game.Scene.LoadScene("Loading");
            }
        }
    }
}
