/*
 * Touch handler for a level-select item. A release within 20 pixels of the press loads this item's
 * level. A longer drag scrolls the selector and the menu card up or down together.
 */
using UnityEngine;
using Utility;
using Achievement;

namespace UI
{
    /// <summary>
    /// 負責控制選關項目上的交互
    /// </summary>
    public class ScrollItem : MonoBehaviour
    {
        private Vector3 m_StartMousPos;

        /// <summary>
        /// 負責控制選關UI
        /// </summary>
        public SpinButtons ControlBtns;

        public int Itemndex;

        public MenuCardMove MoveContent;

        public void OnTouchDown()
        {
            m_StartMousPos = Input.mousePosition;//記錄按下的座標點
        }

        public void OnTouchUp()
        {
            float Distance = Vector3.Distance(Input.mousePosition, m_StartMousPos);
            // Mouse positions are in screen pixels, so the tap threshold does not scale with
            // resolution.
            if (Distance <= 20.0f)
            {
                ControlBtns.LoadLevel(Itemndex);
                return;
            }
            //計算移動的方向
            Vector3 Dir = (Input.mousePosition - m_StartMousPos).normalized;

            DebugUtils.Log("Dir :" + Dir);

            // A downward drag (negative y) scrolls down; any other drag, including a purely
            // horizontal one, counts as up.
            if (Dir.y < 0.0f)
            {
                ControlBtns.DownArrow();
                // MenuCardMove keeps its own clamped position, separate from SpinButtons.
                MoveContent.clickUpDown(-1);
            }
            else if (Dir.y >= 0.0f)
            {
                ControlBtns.UpArrow();
                MoveContent.clickUpDown(1);
            }
        }
    }
}
