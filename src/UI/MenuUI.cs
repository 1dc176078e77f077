/*
 * Main menu controller. It switches panels, opens external pages, the achievements UI and other
 * scenes. It reuses one MessageBox for the quit prompt, the post-ending reset notice and the
 * language-change notice. Progress values from UserDataHelper decide whether the reset notice
 * appears and whether the restore button can be pressed.
 */
using UnityEngine;
using UserData;
using Achievement;
using Utility;
using UnityEngine.UI;

namespace UI
{
	public class MenuUI : MonoBehaviour
	{

		public GameObject AdsBtn;
		public GameObject CloseBtn;

        public GameObject MessageBox;
        public GameObject OptioneBox;
        public GameObject MainPanel;
        public GameObject LanguagePanel;
        public GameObject ReStoreBtn;

		public GameObject IGAversion;
        public GameObject Beta;

		private void Awake()
		{
			// The version and beta markers are always hidden when the menu wakes.
			this.IGAversion.SetActive(false);
			Beta.SetActive(false);
		}

		private void Start()
		{
            // Restore starts disabled and is enabled below only after the game is beaten with at
            // least 21 wins.
            ReStoreBtn.GetComponent<Button>().interactable = false;

            // Shown once after the ending: EndingUI sets LookResetMessage to 0, and this block
            // sets it back to 1 after displaying the notice.
            if (UserDataHelper.Instatce.GetIntUserDataByKey(UserDataHelper.BeatTheGame) >= 1 &&
                UserDataHelper.Instatce.GetIntUserDataByKey(UserDataHelper.LookResetMessage) == 0 && 
                MessageBox != null)
            {
                MessageBox.SetActive(true);
                MessageBox.GetComponent<MessageBox>().MyText.fontSize = 22;
                // Localized notice text, with the stored backslash-n pairs turned into line
                // breaks.
                MessageBox.GetComponent<MessageBox>().MyText.text = Localization.Instance.GetLocalizationDataByID(572).Replace("\\n", System.Environment.NewLine);
                MessageBox.GetComponent<MessageBox>().MyText.alignment = TextAnchor.MiddleCenter;
                // Shows button group 2, the same group the language notice uses.
                MessageBox.GetComponent<MessageBox>().SetModeActive(2);
                UserDataHelper.Instatce.SetIntUserDataByKey(UserDataHelper.LookResetMessage, 1);
            }


            if (UserDataHelper.Instatce.GetIntUserDataByKey(UserDataHelper.BeatTheGame) >= 1)
            {
                // Both conditions must hold; Rest disables the button again after resetting.
                if (UserDataHelper.Instatce.winCount >= 21)
                {
                    ReStoreBtn.GetComponent<Button>().interactable = true;
                }
            }
		}

        public void OnFbBtn()
        {
            // Opens an external page in the system browser.
            Application.OpenURL("https://www.facebook.com/examplegamestudio/");
        }
        //評論按鈕
        public void OnRatingBtn()
        {
            // Opens the app's store page so the player can rate it.
            Application.OpenURL("market://details?id=com.example.cardgame");
        }
		public void OnAchiBtn()
		{
            GooglePlayAchi.Instance.ShowAchiUI();
		}
		public void OnCloseApp()
		{
            if (MessageBox!=null)
            {
                // The quit prompt is a fixed English string, not a localized one; the box is fully
                // configured before it is activated.
                MessageBox.GetComponent<MessageBox>().MyText.text = "Quit Game ?";
                MessageBox.GetComponent<MessageBox>().MyText.fontSize = 45;
                MessageBox.GetComponent<MessageBox>().SetModeActive(0);
                MessageBox.GetComponent<MessageBox>().MyText.alignment = TextAnchor.MiddleCenter;
                MessageBox.SetActive(true);
            }

		}
        public void OnOptionBtn()
        {
            if (OptioneBox != null)
            {
                OptioneBox.SetActive(true);
            }
            if (MainPanel!=null && LanguagePanel!=null)
            {
                MainPanel.SetActive(true);
                LanguagePanel.SetActive(false);
            }
        }

        public void OnCloseOptionBtn()
        {
            if (OptioneBox!=null)
            {
                OptioneBox.SetActive(false);
            }
        }

		public void OnLoadLevelBtn(string name)
		{
			// The scene name comes from the button's inspector argument and is loaded with the
			// legacy synchronous LoadLevel.
			Application.LoadLevel(name);
		}

        public void OnLanuageBtn()
        {
            if (MainPanel != null && LanguagePanel != null)
            {
                MainPanel.SetActive(false);
                LanguagePanel.SetActive(true);
            }
            
        }

        public void Rest()
        {
            // After the progress reset, the restore button stays disabled for the rest of this
            // menu visit.
            UserDataHelper.Instatce.ResetLevel();
            ReStoreBtn.GetComponent<Button>().interactable = false;
        }

        public void OnLanuageSelectBtn(int lanuage_number)
        {
            // The choice is saved before the notice is shown; unlike OnCloseApp, this method
            // requires MessageBox to be assigned.
            UserDataHelper.Instatce.SetIntUserDataByKey(UserDataHelper.LanuageSelect, lanuage_number);
            MessageBox.GetComponent<MessageBox>().MyText.text = Localization.Instance.GetLocalizationDataByID(595);
            MessageBox.GetComponent<MessageBox>().MyText.fontSize = 30;
            MessageBox.GetComponent<MessageBox>().SetModeActive(2);
            MessageBox.GetComponent<MessageBox>().MyText.alignment = TextAnchor.MiddleCenter;
            MessageBox.SetActive(true);
        }
	}
}
