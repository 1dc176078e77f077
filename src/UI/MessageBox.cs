/*
 * Reusable dialog. Callers set MyText and choose one of the Modes button groups. Its public
 * methods act as button handlers that quit, hide the box, or load the MainGame or Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UserData;
using Achievement;


namespace UI
{
    public class MessageBox : MonoBehaviour
    {


        public EndingUI EndingUIApi;

        public GameObject[] Modes;

        public Text MyText;

        /// <summary>
        /// 只顯示指定編號的模式按鈕組
        /// 0 = 離開遊戲按鈕
        /// 2 = 重置或選擇語言後返回
        /// </summary>
        /// <param name="index"></param>
        public void SetModeActive(int index)
        {
            // Exactly one group is activated and all the others deactivated; an index outside the
            // array hides every group.
            for (int i = 0; i < Modes.Length; i++)
            {
                if (i == index)
                {
                    Modes[i].SetActive(true);
                }
                else
                {
                    Modes[i].SetActive(false);
                }
            }
        }

        public void QuitGameBtn()
        {
            Application.Quit();
        }

        public void DisappearMessageBox()
        {
            // Only hides the box; its text and active mode stay as they were set.
            gameObject.SetActive(false);
        }
        
       

        public void Enter2MainGame()
        {
            Application.LoadLevel("MainGame");
        }

        public void Back2Menu()
        {
            Application.LoadLevel("Menu");
        }

    }
}
