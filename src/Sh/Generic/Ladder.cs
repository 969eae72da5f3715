/*
 * Tells the Player-tagged object found in Start whether it is on a ladder. The player entering
 * this trigger sends SetLadder true, and leaving it sends false.
 */
using UnityEngine;

namespace Sh.Generic
{
    public class Ladder : MonoBehaviour
    {
        private GameObject m_player;
        void Start()
        {
            m_player = GameObject.FindGameObjectWithTag("Player");
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                m_player.SendMessage("SetLadder", true);
            }
        }
        void OnTriggerExit2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                m_player.SendMessage("SetLadder", false);
            }
        }
    }
}
