using UnityEngine;
using UnityEngine.UI;

namespace Sh.Generic{
    /// <summary>
    /// NONE -1
    /// BOW 0
    /// GUN_PISTOL 1
    /// GUN_MACHINE 2
    /// GUN_TELESCOPIC 3
    /// GUN_MISSILE 4
    /// </summary>
    public enum GunType
    {
        /// <summary>
        /// NONE is -1 and must never index the per-weapon arrays, which start at BOW = 0.
        /// </summary>
        NONE = -1,
        BOW = 0,
        GUN_PISTOL,
        GUN_MACHINE,
        GUN_TELESCOPIC,
        GUN_MISSILE
    }
}
