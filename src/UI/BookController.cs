/*
 * Turns swipes on the in-game manual into page turns. A press records the pointer position, and
 * the release compares against it to find the horizontal direction. A turn plays the page
 * animation and moves the head image and the file text in the same direction. IsCanTouch gates
 * both ends of the gesture, and the back button fades the camera and ends the book FSM.
 */
using UnityEngine;
using Utility;

namespace UI
{
    /// <summary>
    /// 負責控制說明書UI腳本上的交互
    /// </summary>
    public class BookController : MonoBehaviour
    {
        private Vector3 m_StartMousPos;

        /// <summary>
        /// 負責控制動畫對象
        /// </summary>
        public BookAniController AniController;
        /// <summary>
        /// 負責控制UIHead對象
        /// </summary>
        public HeadImageHelper HeadImageHelper;
        /// <summary>
        /// 負責控制UIFile對象
        /// </summary>
        public FileTextHelper FileTextHelper;
        /// <summary>
        /// 負責切換到當前場景的PlayMakerFSM
        /// </summary>
        public PlayMakerFSM CameraFsm;
        /// <summary>
        ///  負責切換控制Galllery的PlayMakerFSM
        /// </summary>
        public PlayMakerFSM BookFsm;

        /// <summary>
        /// 判定是否可點擊，負責播放翻頁動畫時，別讓玩家誤觸操作
        /// </summary>
        [HideInInspector]
        public bool IsCanTouch;

        public void OnTouchDown()
        {
            if (!IsCanTouch)
            {
                return;
            }
            m_StartMousPos = Input.mousePosition;//記錄按下的座標點
        }

        public void OnTouchUp()
        {
            if (!IsCanTouch)
            {
                return;
            }
            // Releases while more than one finger is down are ignored, so a multi-touch gesture
            // turns no page.
            if (Input.touchCount > 1)
            {
                return;
            }
            //計算移動的方向
            Vector3 Dir = (Input.mousePosition - m_StartMousPos).normalized;

            DebugUtils.Log("Dir :" + Dir);

            // Any non-negative x counts as a back swipe, including a tap with no movement:
            // normalizing a zero vector gives x = 0.
            if (Dir.x >= 0.0f)
            {
                //後一頁
                AniController.SwitchByName("BackPageAnimation", 1, true);
                //圖片資料跟著換
                HeadImageHelper.Back();
                // The two helpers keep separate indexes, so they stay in step only while every
                // page turn calls both of them.
                FileTextHelper.Back();

            }
            else if (Dir.x < 0.0f)
            {
                //前一頁
                AniController.SwitchByName("NextPageAnimation", 1, true);
                //圖片資料跟著換
                HeadImageHelper.Next();
                FileTextHelper.Next();
            }
        }

        public void OnBackClick()
        {
            // No IsCanTouch check applies here, so the back button works even during a page turn.
            CameraFsm.SendEvent("FadeOut");
            BookFsm.SendEvent("End");
        }
    }
}
