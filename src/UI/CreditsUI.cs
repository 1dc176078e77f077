using UnityEngine;

namespace UI
{
    /// <summary>
    /// 負責控制每一次UI點擊跳轉到Credits場景
    /// </summary>
    public class CreditsUI : MonoBehaviour
    {
        /// <summary>
        /// 負責切換到當前場景的PlayMakerFSM
        /// </summary>
        public PlayMakerFSM CameraFsm;
        /// <summary>
        /// 負責切換控制Credits的PlayMakerFSM
        /// </summary>
        public PlayMakerFSM CreditsUIFsm;
        /// <summary>
        /// 判定在當前的UI上能否點擊返回按鈕
        /// </summary>
        public bool IsCanBack;

        // Use this for initialization
        void Start()
        {

        }

        public void OnBackClick()
        {
            // Back is ignored while IsCanBack is false, which an FSM or inspector must set before
            // the button works.
            if (!IsCanBack)
            {
                return;
            }
            CameraFsm.SendEvent("FadeOut");
            CreditsUIFsm.SendEvent("Stop");
        }
    }
}
