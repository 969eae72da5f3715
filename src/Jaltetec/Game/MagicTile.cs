/*
 * Blinks the tile on a timer. After startDelay, SetState flips isHidden and the object's active
 * state, then schedules itself again: hidden for disappearDuration, then visible for
 * disappearDilay.
 */
using UnityEngine;

namespace Jaltetec.Game
{
    public class MagicTile : MonoBehaviour
    {
        [SerializeField]
        private float startDelay;

        [SerializeField]
        private float disappearDilay;

        [SerializeField]
        private float disappearDuration;

        private bool isHidden;

        // Use this for initialization
        void Start()
        {
            isHidden = false;
            Invoke("SetState", startDelay);
        }

        void SetState()
        {
            isHidden = !isHidden;

            if (isHidden)
                gameObject.SetActive(false);
            else
                gameObject.SetActive(true);

            Invoke("SetState", isHidden ? disappearDuration : disappearDilay);

        }
    }
}
