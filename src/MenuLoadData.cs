/*
 * Menu startup: Awake forces the StartLoad and achievement singletons into being before anything
 * else, and Start shows NewUIdisplay only when the game is completed but the DLC was never played,
 * leaving it untouched otherwise.
 */
using UnityEngine;

public class MenuLoadData : MonoBehaviour {

    public GameObject NewUIdisplay;

    void Awake()
    {
        StartLoad.Instance.Init();
        Achievement.GooglePlayAchi.Instance.Init();
    }

    // Use this for initialization
    void Start()
    {
        if (UserData.UserDataHelper.Instatce.GameCompleted)
        {
            if (UserData.UserDataHelper.Instatce.HadPlayDLC())
                NewUIdisplay.SetActive(false);
            else
                NewUIdisplay.SetActive(true);
        }
    }
}
