/*
 * Switches the manual's head image with a delay. Next and Back only move a target index and
 * restart a timer. Update applies the new sprite once SwitchDuration has passed. Pages map to
 * sprites through m_HeadIndexes, the same order FileTextHelper uses. Unlocked pages get a white
 * tint and locked ones black, both with alpha 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;
using System;
using UserData;

namespace UI
{
    /// <summary>
    /// 負責控制Head背景的換圖
    /// </summary>
    public class HeadImageHelper : MonoBehaviour
    {
        /// <summary>
        /// 檔案圖片
        /// </summary>
        public Sprite[] HeadImageDatas;
        /// <summary>
        /// 惡魔撲克牌圖片
        /// </summary>
        public Sprite[] DevilHeadImageDatas;
        /// <summary>
        /// 儲存可以取得的圖示ID
        /// </summary>
        private int[] m_HeadIndexes = new int[] { 0, 4, 1, 3, 8, 2, 9, 6, 5, 7 };//奧丁沒有平衡鐘 前6後4
        /// <summary>
        /// 換圖時間
        /// (預設為0.5秒)
        /// </summary>
        public float SwitchDuration = 0.5f;
        /// <summary>
        /// 記錄換圖經過的時間
        /// </summary>
        private float m_SwitchTime;
        /// <summary>
        /// 取得目前圖片編號        
        /// </summary>
        public int CurrentHeadImageIndex
        {
            get
            {
                return m_CurrHeadImageIndex;
            }
        }
        /// <summary>
        /// 目前圖片編號
        /// </summary>
        private int m_CurrHeadImageIndex;

        /// <summary>
        /// 記錄下一個圖的編號
        /// </summary>
        private int m_NextHeadImageIndex;
        /// <summary>
        /// 頭像圖片物件
        /// </summary>
        private Image m_HeadImage;
        
        void Start()
        {
            //取得圖片
            m_HeadImage = GetComponent<Image>();
        }

        void Update()
        {
            //如果下一張圖等於目前圖，則阻止繼續操作
            if (m_NextHeadImageIndex == m_CurrHeadImageIndex)
            {
                // Returns when no switch is pending, which also stops the timer once a switch has
                // been applied.
                return;
            }
            
            // Another Next or Back before the delay ends restarts the timer and moves the target
            // again, so only the final page gets shown.
            if (m_SwitchTime >= SwitchDuration)//換圖時間到時，切換下一張圖
            {
                m_CurrHeadImageIndex = m_NextHeadImageIndex;//下一張圖變為當前圖
                m_HeadImage.sprite = HeadImageDatas[m_HeadIndexes[m_CurrHeadImageIndex]];//切換圖為下一張圖
                // Same unlock rule as FileTextHelper: winCount 5 gives (2+1)*2 = 6, so pages 0–5
                // get the white tint.
                if ((UserDataHelper.Instatce.winCount / 2+1) * 2 > m_CurrHeadImageIndex)
                {
                    Color tint = Color.white;//檔案可見設為白色透明
                    tint.a = 0.0f;
                    m_HeadImage.color = tint;
                }
                else
                {
                    Color tint = Color.black;//檔案不可見設為黑色透明
                    tint.a = 0.0f;
                    m_HeadImage.color = tint;
                }
                
            }
            else//換圖時間還沒到記錄時間
            {
                // The timer only advances while a switch is pending.
                m_SwitchTime += Time.deltaTime;
            }
        }
        /// <summary>
        /// 取得目前惡魔撲克牌圖片
        /// </summary>
        /// <returns></returns>
        public Sprite GetCurrentDevilSprite()
        {
            // Uses the page currently shown, not the pending target, so during a switch it returns
            // the previous page's card.
            return DevilHeadImageDatas[m_HeadIndexes[m_CurrHeadImageIndex]];
        }
        /// <summary>
        /// 下一張圖
        /// </summary>
        public void Next()
        {
            m_NextHeadImageIndex += 1;//下一張圖的編號加一
            // Wraps by the sprite count, while FileTextHelper wraps by the length of
            // m_HeadIndexes; the two stay in step when HeadImageDatas has ten entries.
            if (m_NextHeadImageIndex >= HeadImageDatas.Length)
            {
                m_NextHeadImageIndex = 0;
            }
            DebugUtils.Log("[Next]Head Index :" + m_NextHeadImageIndex);

            m_SwitchTime = 0.0f;//計時器歸零
        }
        /// <summary>
        /// 上一張圖
        /// </summary>
        public void Back()
        {
            m_NextHeadImageIndex -= 1;//下一張圖的編號減一
            if (m_NextHeadImageIndex < 0)
            {
                // From the first page, this jumps to the last sprite slot.
                m_NextHeadImageIndex = HeadImageDatas.Length - 1;
            }
            DebugUtils.Log("[Back]Head Index :" + m_NextHeadImageIndex);
            m_SwitchTime = 0.0f;//計時器歸零
        }
    }

}
