/*
 * Game-over buttons that leave the scene through PlayMaker FSMs. Each stores a target scene name
 * in the game-state FSM's LevelName variable, restarts it with Began and fades the camera out.
 * Clicks only count while the game-state FSM is in its Shake state.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 負責控制GameOver介面腳本
    /// </summary>
    public class GameOverUI : MonoBehaviour
    {
        public GameObject MessageBox;
        /// <summary>
        /// 負責控制遊戲場景狀態
        /// </summary>
        public PlayMakerFSM GameStatesFsm;
        /// <summary>
        /// 負責控制鏡頭最後淡出的動作
        /// </summary>
        public PlayMakerFSM CameraFsm;

        /// <summary>
        /// 返回菜單場景
        /// </summary>
        public void OnBackClick()
        {
            //如果遊戲狀態不在Shake狀態則阻止繼續操作
            if (GameStatesFsm != null &&
                GameStatesFsm.ActiveStateName != "Shake")
            {
                // A missing game-state FSM passes this check, but the block below then does
                // nothing.
                return;
            }
            //給予當前的遊戲狀態腳本變數字串告知要加載的場景名稱
            //重置當前Actions的FSM,並切換
            //切換鏡頭到最後一個狀態做淡出
            if (GameStatesFsm != null && CameraFsm != null)
            {
                // LevelName is written before Began is sent, so the restarted FSM sees Menu as its
                // target.
                GameStatesFsm.FsmVariables.GetFsmString("LevelName").Value = "Menu";
                GameStatesFsm.SendEvent("Began");
                CameraFsm.SendEvent("FadeOut");
            }

        }

        /// <summary>
        /// 重新開始場景
        /// </summary>
        public void OnRetunrClick()
        {
            //如果遊戲狀態不在Shake狀態則阻止繼續操作
            if (GameStatesFsm != null &&
                GameStatesFsm.ActiveStateName != "Shake")
            {
                return;
            }
            //給予當前的遊戲狀態腳本變數字串告知要加載的場景名稱
            //重置當前Actions的FSM,並切換
            //切換鏡頭到最後一個狀態做淡出
            if (GameStatesFsm != null && CameraFsm != null)
            {
                // Same sequence as OnBackClick, with MainGame as the target, which reloads the
                // game scene.
                GameStatesFsm.FsmVariables.GetFsmString("LevelName").Value = "MainGame";
                GameStatesFsm.SendEvent("Began");
                CameraFsm.SendEvent("FadeOut");
            }

        }
    }
}
