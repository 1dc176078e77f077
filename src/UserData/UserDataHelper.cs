/*
 * Lazy singleton over PlayerPrefs. Generic int reads return -999 for a missing key. The win count
 * is cached in m_WinCount, and every assignment writes it to "nowLevel". Completion is stored as a
 * "T"/"F" string and re-read on each get. PlayDLC and ShowDLCFinal live only in memory, while
 * PlayedDLC persists as the int 1. loadLevel must run before winCount reflects saved data;
 * StartLoad's first access does this.
 */
using UnityEngine;

namespace UserData
{
    public class UserDataHelper
    {
        public const string SkipOpeningMovie = "SkipOpeningMovie";
        public const string BeatTheGame = "BeatTheGame";
        public const string LookResetMessage = "LookResetMessage";
        public const string EndingVideoAndAd = "EndingVideoAndAd";
        public const string WatchAdCount = "WatchAdCount";
        public const string LanuageSelect = "LanuageSelect";
        public const string LostCount = "LostCount";


        public const int MaxWatchAdCount = 1;
        private static UserDataHelper m_Instance;
        private int m_WinCount = 0;

        bool tempGameComplete = false;
        bool tempPlayDLC = false;
        bool tempShowDLCFinalDailog = true;

        public static UserDataHelper Instatce
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new UserDataHelper();
                   
                }
                return m_Instance;
            }
        }

        public int GetIntUserDataByKey(string key)
        {
            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetInt(key);
            }
            else
            {
                Utility.DebugUtils.LogWarning("Should be found key:" + key);
                // -999 is a sentinel callers compare against. Localization checks for it, and
                // BeatTheGame checks use >= 1.
                return -999;
            }
        }

        public void SetIntUserDataByKey(string key, int number)
        {
            Utility.DebugUtils.Log("Set UserData[" + key + "] Value :" + number);
            PlayerPrefs.SetInt(key, number);
        }

        public void saveLevel()
        {
            PlayerPrefs.SetInt("nowLevel", winCount);
        }


        public void loadLevel()
        {
            // Unity's GetInt returns 0 for a missing key, so a fresh install starts at 0.
            m_WinCount = PlayerPrefs.GetInt("nowLevel");
        }

        public int winCount
        {
            get
            {
                return m_WinCount;
            }
            set
            {
                // Every assignment persists immediately through saveLevel.
                m_WinCount = value;
                saveLevel();
                Debug.Log("Save");
            }
        }

        public void setLevel(int level)
        {
            winCount = level;
        }
     
        public void playerWin(int win)
        {
            if( !Instatce.PlayDLC )
                winCount = win > 0 && win < 2 ? winCount + 1 : winCount;

            
        }

        public void theMaxWinCount()
        {
            winCount = 21;

            GameCompleted = true;
        }
             

        public void ResetLevel()
        {
            winCount = 0;
            Debug.Log("Clear");
        }

 
        //GameComplete
        public bool GameCompleted
        {
            get
            {
                string readString = PlayerPrefs.GetString("GameCompleted");
                // Any value other than "T", including a missing key, reads as false.
                tempGameComplete = (readString == "T") ? true : false;
                return tempGameComplete;
            }
            set
            {
                tempGameComplete = value;
                saveGameCompleted();
            }
        }

        private void saveGameCompleted()
        {
            PlayerPrefs.SetString("GameCompleted", (tempGameComplete) ? "T" : "F");
        }

        public bool PlayDLC
        {
            get { return tempPlayDLC; }
            set { tempPlayDLC = value; }
        }

        //Show DLC finla dialog
        public bool ShowDLCFinal
        {
            get { return tempShowDLCFinalDailog; }
            set { tempShowDLCFinalDailog = value; }
        }
        //Played
        public bool HadPlayDLC()
        {
            return (PlayerPrefs.GetInt("PlayedDLC") == 1) ? true : false;
        }

        public void PlayedDLC()
        {
            PlayerPrefs.SetInt("PlayedDLC", 1);
        }

    }
}
