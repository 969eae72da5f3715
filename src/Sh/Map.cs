/*
 * Lets the player pan a level-select map with one finger and passes taps to the 2D collider under
 * the touch. On touch start, the touched object gets OnTouchDown. On touch end, the previously
 * touched object gets ResetSprite and the object under the release point gets OnTouchUp; MapLevel
 * answers these messages. Dragging and SetAvatarPosition both move the map and then clamp it so
 * the camera view stays inside the map sprite. Each Awake overwrites the static _map, so the last
 * instance to wake is the one others reach.
 */
using UnityEngine;
using Jaltetec;
using Game = Jaltetec.Game;

namespace Sh
{
    namespace Generic
    {
        public class Map : MonoBehaviour
        {
            public bool GodMode;

            public static Map _map;

            public GameObject PlayerAvatar;
            public float MoveSpeed;

            BoxCollider2D mapCollider;
            SpriteRenderer mapRenderer;

            GameObject LevelObject;

           void Awake()
            {
                _map = this;

                mapRenderer = GetComponent<SpriteRenderer>();
                mapCollider = GetComponent<BoxCollider2D>();
            }

            void Start()
            {
                // The map's own collider is disabled so Physics2D.OverlapPoint in Update can never
                // return the map itself.
                mapCollider.enabled = false;
            }

            public void GotoMenu()
            {
                Game.Scene.SetNextScene("Menu");
                Game.Scene.LoadScene("Loading");
            }

            public void SetAvatarPosition(Transform LevelPos)
            {
                // SetMapPosition reads the avatar's new world position, so the avatar must be
                // moved before it is called.
                PlayerAvatar.transform.position = LevelPos.position;

                SetMapPosition();
            }

            public void SetMessage(string data)
            {
                Invoke("HideMessage", 0.5f);
            }

            void HideMessage()
            {
                
            }
           
            void Update()
            {
                if (Input.touchCount > 0)
                {
                    //StartingTouch
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        // Converts the touch from screen pixels to world units for the main
                        // camera; z is dropped because the overlap test is 2D.
                        Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                        Vector2 touchPos = new Vector2(wp.x, wp.y);
                        Collider2D col = Physics2D.OverlapPoint(touchPos);
                        if (col != null)
                        {
                            // Remembered so the Ended branch can send ResetSprite to this same
                            // object even when the finger is released elsewhere.
                            LevelObject = col.transform.gameObject;

                            LevelObject.SendMessage("OnTouchDown");
                        }
                    }

                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        // LevelObject keeps the last object hit by any earlier touch, so
                        // ResetSprite can reach that object even when this touch began on empty
                        // space. It is null only before the first hit.
                        if (LevelObject != null)
                            LevelObject.SendMessage("ResetSprite");

                        Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                        Vector2 touchPos = new Vector2(wp.x, wp.y);
                        Collider2D col = Physics2D.OverlapPoint(touchPos);
                        if (col != null)
                        {
                            LevelObject = col.transform.gameObject;

                            LevelObject.SendMessage("OnTouchUp");
                        }
                    }

                    //Moving touch
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                        // The map moves MoveSpeed world units per pixel of finger movement, in the
                        // drag direction; for example, a 10 pixel drag with MoveSpeed 0.01 moves
                        // it 0.1 units.
                        transform.Translate(touchDeltaPosition.x * MoveSpeed, touchDeltaPosition.y * MoveSpeed, 0);
                        UpdateMapPosition();
                    }
                    
                }

            }

            void SetMapPosition()
            {
                //get player avatar x -y
                float x = PlayerAvatar.transform.position.x;
                float y = PlayerAvatar.transform.position.y;

                //adjust map based on player x -y
                Vector3 pos = transform.position;
                // Shifts the map opposite to the avatar by twice its x; for example, an avatar at
                // x = 1.5 moves the map by -3.
                pos.x += x * -2f;

                // Vertically the factor is -2 below zero and -1 at or above it: y = -1 moves the
                // map up 2, and y = 2 moves it down 2.
                pos.y += y < 0 ? y * -2f : y * -1f;

                transform.position = pos;
                UpdateMapPosition();
            }

            void UpdateMapPosition()
            {
                float camV = Camera.main.orthographicSize;
                // Half-width of the view in world units, from the orthographic half-height and the
                // screen aspect; size 5 on 1920x1080 gives about 8.89.
                float camH = camV * Screen.width / Screen.height;

                // With a 30-unit-wide sprite and camH 8.89, x is held between -6.11 and 6.11.
                float x1 = camH - mapRenderer.sprite.bounds.size.x / 2;
                float x2 = mapRenderer.sprite.bounds.size.x / 2 - camH;
                float y1 = camV - mapRenderer.sprite.bounds.size.y / 2;
                float y2 = mapRenderer.sprite.bounds.size.y / 2 - camV;

                Vector3 newPos = transform.position;
                newPos.x = Mathf.Clamp(newPos.x, x1, x2);
                newPos.y = Mathf.Clamp(newPos.y, y1, y2);
                transform.position = newPos;
            }
        }
    }
}
