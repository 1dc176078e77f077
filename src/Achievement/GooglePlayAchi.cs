/*
 * Wraps Unity's Social API for achievements in one lazily created instance. Init signs the local
 * user in, UnlockAchi reports an achievement at 100 percent progress, which completes it,
 * unlockByLevel maps a level number to its id, and ShowAchiUI opens the platform's achievement
 * screen. Each result callback only logs whether the call succeeded.
 */
using UnityEngine;

namespace Achievement
{
    /// <summary>
    /// Signs in to the platform's achievements and unlocks them through Unity's Social API.
    /// </summary>
    public class GooglePlayAchi
    {
        private static GooglePlayAchi m_Instance;

        /// <summary>
        /// One achievement per level, 0 to 11; the ids come from the platform's console.
        /// </summary>
        private string[] m_LevelAchis = new string[]
        {
            "ACHIEVEMENT_ID_LEVEL_0", "ACHIEVEMENT_ID_LEVEL_1", "ACHIEVEMENT_ID_LEVEL_2", "ACHIEVEMENT_ID_LEVEL_3",
            "ACHIEVEMENT_ID_LEVEL_4", "ACHIEVEMENT_ID_LEVEL_5", "ACHIEVEMENT_ID_LEVEL_6", "ACHIEVEMENT_ID_LEVEL_7",
            "ACHIEVEMENT_ID_LEVEL_8", "ACHIEVEMENT_ID_LEVEL_9", "ACHIEVEMENT_ID_LEVEL_10", "ACHIEVEMENT_ID_LEVEL_11"
        };

        /// <summary>
        /// Created on first access and kept for the rest of the program.
        /// </summary>
        public static GooglePlayAchi Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new GooglePlayAchi();
                }
                return m_Instance;
            }
        }

        public void Init()
        {
            Social.localUser.Authenticate(success => Utility.DebugUtils.Log("Authenticate :" + success));
        }

        public void UnlockAchi(string id)
        {
            Social.ReportProgress(id, 100.0, success => Utility.DebugUtils.Log("Unlock " + id + " :" + success));
        }

        public void unlockByLevel(int level)
        {
            // The level must be 0 to 11; any other value throws an index error.
            UnlockAchi(m_LevelAchis[level]);
        }

        public void ShowAchiUI()
        {
            Social.ShowAchievementsUI();
        }
    }
}
