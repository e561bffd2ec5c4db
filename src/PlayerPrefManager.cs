using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keys and helpers for saved settings and the coin balance.
/// </summary>
public class PlayerPrefManager : MonoBehaviour
{

    //Strings to get/save in player preferences!!
    public static string levelsUnlocked = "levelsUnlocked_BM";
    public static string levels_Wa_Unlocked = "levelsUnlocked_WA";
    public static string levels_Wb_Unlocked = "levelsUnlocked_WB";

    public static string bikesUnlocked = "bikesUnlocked_BM";    
    public static string shirtsUnlocked = "shirtsUnlocked_BM";
    public static string pantsUnlocked = "pantsUnlocked_BM";
    public static string helmetsUnlocked = "helmetsUnlocked_BM";
    public static string totalPacksUnlocked = "totalPacksUnlocked_BM";
    public static string totalCoinsHave = "totalCoins_BM";
    public static string musicKEY = "musicKey_BM";
    public static string soundsKey = "soundsKey_BM";

    public static string authenticationAsked = "authenticationAsked";

    public static string rated = "rated_BM";
    public static string liked = "liked_BM";
    public static string shared = "shared_BM";

    public static string levelCash = "levelCashWin_BM";

    public static string bikesAlreadyUnlocked = "bikesAlreadyUnlocked_BM";

    public static string dailyCTime = "dailyCTime_BM";
    public static string dailyCoins = "RDailyCoins";
    
    public static string totalScore = "totalScore_BM";

    public static string Last_UserName = "lastusername";
    public static string Editor_levelsplayed = "Editor_levelsplayed";

    public static string AllbikesDone = "AllbikesDone";


    public void Start()
    {

    }

    //general functions
    public static void setIntVal(string key, int val)
    {
        PlayerPrefs.SetInt(key, val);
    }

    /// <summary>
    /// The default is 1 unless a caller passes another value.
    /// </summary>
    public static int getIntVal(string key, int defaultVal = 1)
    {
        return PlayerPrefs.GetInt(key, defaultVal);
    }

    public static bool hasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void setIntArrayVal(string key, int[] values)
    {
        PlayerPrefsX.SetIntArray(key, values);
    }

    public static int[] getIntArrayVal(string key, int defVal = 0, int defSize = 0)
    {
        return PlayerPrefsX.GetIntArray(key, defVal, defSize);
    }

    public static void setStrVal(string key, string val)
    {
        PlayerPrefs.SetString(key, val);
    }

    public static string getStrVal(string key, string defaultVal = "")
    {
        return PlayerPrefs.GetString(key, defaultVal);
    }

    /// <summary>
    /// function to check that the coins default is set, if not, set it.
    /// </summary>
    static void init()
    {
        // Ensures a zero balance exists before the first read.
        if (!PlayerPrefs.HasKey(totalCoinsHave))
        {
            PlayerPrefs.SetInt(totalCoinsHave, 0);
        }
    }

    /// <summary>
    /// function to eran Coins as reward for something
    /// </summary>
    /// <param name="coins"> no of coins to be added</param>
    public static void ADDCOINS(int coins)
    {
        int myCoins = GET_COINS();
        myCoins += coins;
        SET_COINS(myCoins);
        if (CoinsStatus.mee)
        {
            CoinsStatus.mee.updateCoins();
        }
    }

    /// <summary>
    /// to check coins and deduct when a pack/vehicle/power up is being purchased
    /// </summary>
    /// <param name="coins">coins to deduct </param>
    /// <returns> true if user has enough coins and is being subtracted else false for Check & self descriptive!!</returns>
    public static bool CHECK_AND_DEDUCTCOINS(int coins)
    {

        int myCoins = GET_COINS();
        if (coins <= myCoins)
        {
            myCoins -= coins;
            SET_COINS(myCoins);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the unlocked number of coins the user hace so far. 
    /// </summary>
    /// <returns>no of coins</returns>
    public static int GET_COINS()
    {
        init();
        // init has already created the key, so the default of 1 is never returned.
        return PlayerPrefs.GetInt(totalCoinsHave, 1);
    }


    static void SET_COINS(int coins)
    {
        // No lower limit: ADDCOINS with a negative amount can push the balance below zero.
        PlayerPrefs.SetInt(totalCoinsHave, coins);

    }

}
