/*
 * Ending screen. When it wakes, it records that the game has been beaten and clears the
 * reset-message flag, so the menu shows that notice again, and it shows the video object.
 */
using UnityEngine;
using UserData;

namespace UI
{
    public class EndingUI : MonoBehaviour
    {

        public GameObject Vedio;
        public GameObject MessageBox;
        public GameObject Background;

        void Awake()
        {
            UserDataHelper.Instatce.SetIntUserDataByKey(UserDataHelper.BeatTheGame, 1);
            UserDataHelper.Instatce.SetIntUserDataByKey(UserDataHelper.LookResetMessage, 0);
            if (Vedio != null)
            {
                Vedio.SetActive(true);
            }
        }

        public void PlayVideo()
        {
            // Both objects are optional; the background is hidden before the video is shown.
            if (Background != null)
            {
                Background.SetActive(false);
            }
            if (Vedio != null)
            {
                Vedio.SetActive(true);
            }
        }
    }
}
