/*
 * Lazy singleton that loads a CSV from Resources once and parses it with CSVReader into a grid
 * indexed [column, row]. The language selects the column and the string id selects the row.
 * Because the parser leaves row 0 empty, id 1 is the first data row.
 */
using UnityEngine;

namespace Utility
{
    public class Localization
    {
        public const string FilePath = "Localization/Localization.csv";
        private static Localization m_Instance;
        private string[,] m_LocalizationData;
        public static Localization Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new Localization();
                    m_Instance.LoadData();
                }
                return m_Instance;
            }
        }

        public void LoadData()
        {
            TextAsset binAsset = Resources.Load(FilePath) as TextAsset;
            // Returns null when the asset cannot be loaded as a TextAsset, so reading .text would
            // then throw.
            m_LocalizationData = CSVReader.SplitCsvGrid(binAsset.text);
        }

        public string GetLocalizationDataByID(int id)
        {
            // Rereads the saved language from PlayerPrefs on every lookup, so a change takes
            // effect immediately.
            return m_LocalizationData[GetLocaLanguage(), id];
        }

        public string GetLocalizationDataByIDAndLanguage(int language, int id)
        {
            return m_LocalizationData[language, id];
        }

        public int GetLocaLanguage()
        {
            int selectLang = UserData.UserDataHelper.Instatce.GetIntUserDataByKey(UserData.UserDataHelper.LanuageSelect);
            // A stored choice wins; -999 means the player never picked one.
            if (selectLang != -999)
            {
                return selectLang;
            }
            DebugUtils.Log("Application.systemLanguage :" + Application.systemLanguage.ToString());
            // Without a stored choice, English maps to column 3 and every other system language to
            // column 1.
            if (Application.systemLanguage.ToString() == "English")
            {
                return 3;
            }
            else if (Application.systemLanguage.ToString() == "Chinese")
            {
                return 1;
            }
            else
                return 1;
        }
        

      

    }
}
