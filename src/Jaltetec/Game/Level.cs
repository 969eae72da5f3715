/*
 * Holds a level's serialized settings (type, time, object and coin counts) and its runtime state.
 * InitLevel opens the door at once for PZ_ONLY levels; otherwise LevelLogic opens it later and
 * enables the exit trigger. CompleteCurrentLevel raises the stored completion mark.
 */
using UnityEngine;
using Sh.Generic;

namespace Jaltetec.Game
{
    [System.Serializable]
    public class LevelData
    {
        public LevelType levelType;

        public float levelTime;

        public int NumberOfObjects;

        public int NumberOfCoins;
    }
    /// <summary>
    /// General level class.
    /// </summary>
    public class Level : MonoBehaviour
    {
        public int LevelNumber;

        [SerializeField]
        private LevelData levelData;

        [HideInInspector]
        public int StarsEarned;

        [HideInInspector]
        public long PrevScore;

        private bool doorOpened;
        private long CoinsCollected;

        public void InitLevel()
        {
            // The level type is compared as an int, matching the value returned by GetLevelType.
            if (GetLevelType() == (int)(LevelType.PZ_ONLY))
                doorOpened = true;
            else
                doorOpened = false;

            CoinsCollected = 0;
        }

        public bool IsDoorOpened()
        {
            return doorOpened;
        }

        public float GetLevelTime()
        {
            return levelData.levelTime;
        }

        public int GetLevelType()
        {
            return (int)(levelData.levelType);
        }

        public void UpdateLevelCoins(long value)
        {
            // CoinsCollected is reset to 0 in InitLevel and only grows through this method.
            CoinsCollected += value;
        }

        public void LevelLogic(float gameTime)
        {
            doorOpened = true;
            ExitDoor._exit.EnableTrigger();
        }

        public void CompleteCurrentLevel()
        {
            // Progress only moves forward. With completedLevel 5, finishing level 3 leaves it at
            // 5, and finishing level 5 sets it to 6.
            if (BinaryStorage._storage.completedLevel <= LevelNumber)
                BinaryStorage._storage.completedLevel = LevelNumber + 1;
        }
    }
}
