/*
 * Drives the level-select screen. The extra (DLC) entry is greyed out and not clickable until the
 * game is completed. After completion, a new marker stays on it until the DLC has been played
 * once. Both level buttons set the shared PlayDLC flag before loading the Chapter scene.
 */
using UnityEngine;
using UserData;
using UnityEngine.UI;

public class ChoseLevelUI : MonoBehaviour {

    public Image extra;
    public Button extraBtn;
    public GameObject NewUIdisplay;
    private void Start() 
    {
        if (UserDataHelper.Instatce.GameCompleted == false)
        {
            // Disabling the Button component, not only tinting the image, keeps clicks from
            // reaching ExtraLevelBtn.
            extraBtn.enabled = false;
            extra.color = Color.gray;
        }

        if (UserDataHelper.Instatce.GameCompleted)
        {
            if (UserDataHelper.Instatce.HadPlayDLC())
            {
                NewUIdisplay.SetActive(false);
            }
            else
            {
                NewUIdisplay.SetActive(true);
            }
        }
    }

    public void MainLevelBtn()
    {
        UserDataHelper.Instatce.PlayDLC = false;
        Application.LoadLevel("Chapter");
    }

    public void ExtraLevelBtn()
    {
        UserDataHelper.Instatce.PlayDLC = true;
        // Recorded before the scene change, so Start hides NewUIdisplay on later visits once
        // HadPlayDLC reports it.
        UserDataHelper.Instatce.PlayedDLC();
        Application.LoadLevel("Chapter");
    }

    public void OnBackBtn()
    {
        Application.LoadLevel("Menu");
    }

}
