/*
 * Back button for the gallery, which sends Begin to the game-state FSM.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 負責控制每一次UI點擊跳轉到Gallery場景
    /// </summary>
    public class GalleryUI : MonoBehaviour
    {
        /// <summary>
        /// 負責切換控制Gallery的PlayMakerFSM
        /// </summary>
        public PlayMakerFSM GameStateFsm;

        public void OnBackClick()
        {
            // Without an assigned FSM the click does nothing.
            if(GameStateFsm!=null)
            GameStateFsm.SendEvent("Begin");
        }
    }
}
