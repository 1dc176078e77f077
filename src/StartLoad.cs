/*
 * Lazy singleton: on first access it restores the remove-ads flag from PlayerPrefs and loads the
 * saved level into UserDataHelper, and the empty Init only forces that first access. A purchase
 * with id "no_ads" sets the flag in memory and writes it to PlayerPrefs once.
 */
using UnityEngine;

public class StartLoad
{
    private static StartLoad instance = null;
    public static StartLoad Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StartLoad();
                // Only the exact string "Yes" counts; a missing key reads as empty and leaves ads
                // enabled.
                if (PlayerPrefs.GetString("removeAds") == "Yes")
                {
                    Have_Remove_Ads = true;
                }

                UserData.UserDataHelper.Instatce.loadLevel();
            }
            return instance;
        }
    }

    private static bool Have_Remove_Ads = false;

    public void Init()
    {
    }

    public bool getBool_isAdsRemoved()
    {
        return Have_Remove_Ads;
    }

    public void purchased(string id)
    {
        if (id == "no_ads")
        {
            purchase_remove_Ads();
        }
    }

    private void purchase_remove_Ads()
    {
        // Repeat purchases skip the write once the flag is already set.
        if (!Have_Remove_Ads)
        {
            PlayerPrefs.SetString("removeAds", "Yes");
            Have_Remove_Ads = true;
        }
    }
}
