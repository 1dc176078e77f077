/*
 * Builds the profile text for the current manual page from five localized label and value pairs,
 * concatenated into one Text. Pages are mapped to entries through m_HeadIndexes, the same order
 * HeadImageHelper uses, and Next and Back wrap around that array. Pages beyond the player's
 * progress render as empty text. Start loads the localization table and sets the font size before
 * the first display. Next and Back only move the index, so DisplayText has to be called afterwards
 * to refresh the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;
using System;
using UserData;

namespace UI
{
    /// <summary>
    /// 負責檔案資料上的切換
    /// </summary>
    public class FileTextHelper : MonoBehaviour
    {
        /// <summary>
        /// 最大字數(DEFAULT 10)
        /// 將大於設定數的字數做換行
        /// 目前已棄用
        /// </summary>
        public int MaxLenght = 10;
        /// <summary>
        /// 儲存可以取得的資料ID
        /// </summary>
        private int[] m_HeadIndexes = new int[] { 0, 4, 1, 3,8, 2,9,6, 5, 7 };//奧丁沒有平衡鐘 前6後4
        /// <summary>
        /// 儲存目前的文本資料編號
        /// </summary>
        private int m_CurrTextIndex;
        /// <summary>
        /// 畫面文本物件
        /// </summary>
        private Text m_FileText;

        void Start()
        {
            m_FileText = GetComponent<Text>();
            //載入多語言表
            Utility.Localization.Instance.LoadData();
            //切換語系大小
            SwitchSizeOfLanguage();
            //顯示文本資料
            DisplayText();
        }

        /// <summary>
        /// 回到前一個檔案資料
        /// </summary>
        public void Back()
        {
            // Wraps from the first page to the last, index 9.
            m_CurrTextIndex -= 1;
            if (m_CurrTextIndex < 0)
            {
                m_CurrTextIndex = m_HeadIndexes.Length - 1;
            }
        }

        /// <summary>
        /// 回到下一個檔案資料
        /// </summary>
        public void Next()
        {
            m_CurrTextIndex += 1;
            if (m_CurrTextIndex >= m_HeadIndexes.Length)
            {
                m_CurrTextIndex = 0;
            }
        }

        /// <summary>
        /// 顯示檔案資料
        /// </summary>
        public void DisplayText()
        {
            // Cleared first so that a locked page shows nothing.
            m_FileText.text = string.Empty;//初始化

            //檔案
            if ((UserDataHelper.Instatce.winCount / 2 + 1) * 2 <= m_CurrTextIndex)
            {
                // Reached when the page lies beyond progress: winCount 5 gives (5/2+1)*2 = 6
                // unlocked pages, so pages 6 and up stay empty.
                return;
            }

            // IDs 1–5 are the field labels. Each value comes from a block of ten IDs starting at
            // 6, 16, 26, 36 or 46, offset by the entry id from m_HeadIndexes.
            m_FileText.text += Localization.Instance.GetLocalizationDataByID(1);
            // The table stores line breaks as a backslash followed by n; these are turned into
            // real newlines.
            m_FileText.text += Localization.Instance.GetLocalizationDataByID(m_HeadIndexes[m_CurrTextIndex] + 6).Replace("\\n", Environment.NewLine);


            //檔案言泉         

            m_FileText.text += Localization.Instance.GetLocalizationDataByID(2);
            m_FileText.text += Localization.Instance.GetLocalizationDataByID(m_HeadIndexes[m_CurrTextIndex] + 16).Replace("\\n", Environment.NewLine);


            //檔案名稱
            m_FileText.text += Localization.Instance.GetLocalizationDataByID(3);
            m_FileText.text += Localization.Instance.GetLocalizationDataByID(m_HeadIndexes[m_CurrTextIndex] + 26).Replace("\\n", Environment.NewLine);


            //價值
            m_FileText.text += Localization.Instance.GetLocalizationDataByID(4);
            m_FileText.text += Localization.Instance.GetLocalizationDataByID(m_HeadIndexes[m_CurrTextIndex] + 36).Replace("\\n", Environment.NewLine);

            //最愛食物
            m_FileText.text += Localization.Instance.GetLocalizationDataByID(5);
            m_FileText.text += Localization.Instance.GetLocalizationDataByID(m_HeadIndexes[m_CurrTextIndex] + 46).Replace("\\n", Environment.NewLine);




            
        }

        /// <summary>
        /// 切換語系後改變字體大小
        /// </summary>
        private void SwitchSizeOfLanguage()
        {


            // Sets the font size for the language code returned by the localization service; an
            // unknown code keeps the Text's current size.
            switch (Localization.Instance.GetLocaLanguage())
            {
                case 1://CH
                case 2://EN
                    m_FileText.fontSize = 42;
                    break;
                case 3://KR
                    m_FileText.fontSize = 36;
                    break;
                case 4://JP
                    m_FileText.fontSize = 41;
                    break;
                default:
                    DebugUtils.Log("Setting Exception");
                    break;
            }
        }



    }
}
