using UnityEngine;

namespace Sh.Generic
{
    /// <summary>
    /// Pushes the inspector flags into the Animator once; changes made after Start are not applied.
    /// </summary>
    public class Axe : MonoBehaviour
    {
        [SerializeField]
        private bool AntiClock;

        [SerializeField]
        private bool JigJag;

        private Animator aAnim;

        void Awake()
        {
            aAnim = GetComponent<Animator>();
        }

        void Start()
        {
            //instead of checking for every setup update
            //I chose to update it only once
            aAnim.SetBool("AntiClock", AntiClock);
            aAnim.SetBool("JigJag", JigJag);
        }
    }
}
