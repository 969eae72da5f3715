using UnityEngine;
using Jaltetec.Game;

namespace Sh.Generic
{
    /// <summary>
    /// Deals damage on entry and then on every physics step of contact, so damage grows with
    /// contact time.
    /// </summary>
    public class AxeControl : MonoBehaviour
    {
        [SerializeField]
        private float HealthDamage;

        //use can damage player only if his tag is set as Player;
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                GameControl.m_control.DecreaseHealth(HealthDamage);
            }
        }

        //use can damage player only if his tag is set as Player;
        private void OnTriggerStay2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                //call GameControl and reduce player health using the method DecreaseHealth;
                GameControl.m_control.DecreaseHealth(HealthDamage);
            }
        }
    }
}
