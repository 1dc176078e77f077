/*
 * Shows which chapter the player is about to enter when the scene wakes, and can load the MainGame
 * scene asynchronously. In DLC mode it only reveals the third number display. Otherwise it derives
 * the level from the stored win count and chooses either the one-digit or the two-digit display.
 */
using UnityEngine;
using System.Collections;
using UI;
using UnityEngine.UI;


public class Chapter : MonoBehaviour {
	

    public GameObject[] Nums = new GameObject[3];
    public Sprite[] allNum;
    public Image s_B;
    public Image B;
    public GameObject Loding;
    private int nowLevel;

	void Awake () {

        if (UserData.UserDataHelper.Instatce.PlayDLC)
        {
            Nums[2].SetActive(true);
        }
        else
        {
            // Two wins count as one level, rounded up: winCount 0 gives 0, 3 gives 2, and 19 gives
            // 10.
            nowLevel = (UserData.UserDataHelper.Instatce.winCount + 1) / 2;
            if (nowLevel < 10)
            {
                Nums[0].SetActive(true);
                s_B.sprite = allNum[nowLevel];
            }
            else
            {
                // For level 10 and above only the units digit sprite is set here, so level 12 puts
                // allNum[2] on B.
                Nums[1].SetActive(true);
                B.sprite = allNum[nowLevel % 10];
            }
        }
	}

    void loadMainGame()
    {
        // Loding is optional; the load starts before the indicator is shown.
        StartCoroutine(LoadLevel());
        if (Loding != null)
        {
            Loding.SetActive(true);
        }
    }

    IEnumerator LoadLevel()
    {
       
        // Yielding the AsyncOperation resumes this coroutine once the legacy LoadLevelAsync has
        // finished.
        AsyncOperation async = Application.LoadLevelAsync("MainGame");

        yield return async;

    }
}
