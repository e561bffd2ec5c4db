/*
 * Runs the bike selection and upgrade screen and keeps progress in PlayerPrefs. Unlocked bikes are
 * a string whose character at each bike index is '1' when unlocked; total cash and unlocked levels
 * are stored alongside. The static Bikeindexvalue picks the bike and is read by BikeUpgrade to
 * spawn it. CheckGuns refreshes the buttons, price, stats and shown model, and after a delay the
 * rider textures. Purchasing compares cash with Bikescosts, then either unlocks and deducts or
 * asks AdManager to buy an item.
 */
using UnityEngine;

using UnityEngine.UI;          // Needed for UI
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Upgradepage : MonoBehaviour {

    public static Upgradepage Obj;
    public Animator Setanim;
    public Animator Upgradeset;
    public GameObject Upgradecam;
    /// <summary>
    /// These three strings are PlayerPrefs key names, not stored values.
    /// </summary>
    public static string Bikesunlocked = "Bikesunlocked";
    public static string Totalcash = "Totalcashavailable";
    public static string Totallevelsunlocked = "Totallevelsunlocked";
    public GameObject Buytbutton;
    public GameObject Playbutton;
    public GameObject Loadingset;

    public int[] Bikescosts;
    public Text _Pricetext;
    public Text Availablecahtext;


    public GameObject Allweapons;
    public GameObject Unlockallbutton;
    public GameObject Camobj;
    public GameObject Camlookobj;


    public Text Assignpower;
    public Text Assigndamage;
    public Text Assignbullets;

    public Image Nextbutton;
    public Image Previousbutton;

    public Texture[] AllHelmets;
    public Texture[] AllTops;
    public Texture[] AllBottoms;

    public Text Bikenametext;
    public string[] Allbikenames;

    public SkinnedMeshRenderer Allhelmetrender;
    public SkinnedMeshRenderer Alltoprender;
    public SkinnedMeshRenderer Allbottomrender;


    /// <summary>
    /// Per-bike stats shown on the page; the Range attributes only limit the inspector sliders.
    /// </summary>
    [System.Serializable]
    public class Weapons
    {
        [Header("Specs")]
        [Range(0, 1000)]
        public int Powervalue;
        [Range(0, 150)]
        public int Damage;
        [Range(0, 100)]
        public int Bullets;
    }

    [Header("Vehicle settings")]
    public Weapons[] UpgradeWeapons;
    public List<GameObject> Allguns;
    public Color Colorvalue;

    public GameObject Bikeanim;
    public GameObject Effect;
    Vector3 pos;
    float timevalue;
    public static int Bikeindexvalue = 0;
    Color col;
    void Awake()
    {
        Obj = this;
        // Hidden on wake along with its camera; Upgradeup turns both on.
        gameObject.SetActive(false);
        Upgradecam.SetActive(false);
    }

    void LateUpdate()
    {

    }
    public void Upgradeup()
    {
        if (Allweapons)
        {
            Allweapons.SetActive(true);
        }
        gameObject.SetActive(true);
        Setanim.SetTrigger("Setin");
        Upgradecam.SetActive(true);
        CheckGuns();
        CheckCashfunc();
        // Swaps the menu background to the upgrade image and mutes the menu music while leaving
        // the selection audio on.
        Menupage.Obj.Bgimage.sprite = Menupage.Obj.Upgradebg;
        Menupage.Obj.Bgimage.gameObject.SetActive(true);
        Menupage.Obj.BganimStatus(false, Colorvalue);
        Menupage.Obj.AudiosourceMenu.mute = true;
        Menupage.Obj.Selectionaudiosource.mute = false;
        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.Upgrade, Missionselectionpage.Levelselectedbyuser, 0);
        }
    }
    public void UpgradeDown()
    {
        if (Allweapons)
        {
            Allweapons.SetActive(false);
        }
        Setanim.SetTrigger("Setout");
        Closepopup();
    }

    public void Playbuttonclicked()
    {
        Upgradecam.SetActive(false);
        gameObject.SetActive(false);
        Bikeanim.gameObject.SetActive(false);
        Loadingset.SetActive(true);
        Invoke("Gotoscene", 0.15f);
        Menupage.Playbuttonsound();
    }
    void Gotoscene()
    {
        SceneManager.LoadScene(Missionselectionpage.Leveltoload);
    }
    public void Nextbuttonclicked()
    {
        // Stops at the last entry of Bikescosts, so that array's length sets how many bikes can be
        // browsed.
        if (Bikeindexvalue < Bikescosts.Length - 1)
        {
            Bikeindexvalue++;
        }
        CheckGuns();
        Menupage.Playbuttonsound();
        Upgradeset.SetTrigger("Animnow");
    }

    public void Prevbuttonclicked()
    {
        if (Bikeindexvalue > 0)
        {
            Bikeindexvalue--;
        }
        CheckGuns();
        Menupage.Playbuttonsound();
        Upgradeset.SetTrigger("Animnow");
    }

    public void ShowStorenow()
    {
        UpgradeDown();
        Storepage.Obj.Invoke("Storeup", 0.5f);
        Menupage.Playbuttonsound();
    }

    public void ShowMenunow()
    {
        UpgradeDown();
        Menupage.Obj.Invoke("Menupageup", 0.5f);
        Menupage.Playbuttonsound();
    }
    public void Backbuttonclicked()
    {
        // Only the challenges path reopens another page; the day-night and multiplayer paths just
        // close this one.
        if (Menupage.IsFromChallengespage)
        {
            UpgradeDown();
            Missionselectionpage.Obj.Invoke("Missionselectionup", 0.5f);
        }
        if (Menupage.IsFromDayNightmodepage)
        {
            UpgradeDown();
        }

        if (Menupage.IsMultiplayer)
        {
            UpgradeDown();
        }
        Menupage.Playbuttonsound();
    }
    public void Closepopup()
    {
        Menupage.Showfadeobj();
        // Deactivation waits one second after the Setout trigger and the fade start.
        Invoke("Disablenow", 1f);
    }
    void Disablenow()
    {
        Upgradecam.SetActive(false);
        gameObject.SetActive(false);
        Menupage.Obj.Bgimage.gameObject.SetActive(true);
    }
    public void CheckGuns()
    {
        Buytbutton.SetActive(false);
        Playbutton.SetActive(false);

        // The character at Bikeindexvalue is '1' for an unlocked bike; any other character shows
        // Buy and the cost. For example, "101" at index 1 shows Bikescosts[1] as the price.
        char[] X = (PlayerPrefs.GetString(Bikesunlocked).ToCharArray());
        if (X[Bikeindexvalue] == '1')
        {
            Playbutton.SetActive(true);
            _Pricetext.text = "AVAILABLE";
        }
        else
        {
            Buytbutton.SetActive(true);
            _Pricetext.text = "" + Bikescosts[Bikeindexvalue];
        }
      
        Assigndamage.text = "" + UpgradeWeapons[Bikeindexvalue].Damage;
        Assignpower.text = "" + UpgradeWeapons[Bikeindexvalue].Powervalue;
        Assignbullets.text = "" + UpgradeWeapons[Bikeindexvalue].Bullets;
        

        // Both arrows start fully opaque using the previous button's color. An edge index then
        // dims one arrow to half alpha: index 0 for Previous, and 19 or more for Next.
        col = Previousbutton.color;
        col.a = 1;
        Previousbutton.color = col;
        Nextbutton.color = col;

        if (Bikeindexvalue <= 0)
        {
            col.a = 0.5f;
            Previousbutton.color = col;
        }
        if (Bikeindexvalue >= 19)
        {
            col.a = 0.5f;
            Nextbutton.color = col;
        }

        // Every gun model is hidden and only the one at Bikeindexvalue is shown, so Allguns needs
        // an entry for each browsable bike.
        for (int i = 0; i < Allguns.Count; i++)
        {
            Allguns[i].SetActive(false);
        }
        Allguns[Bikeindexvalue].SetActive(true);



        // Cancelling first means that after rapid clicks, textures are applied only for the index
        // left 0.25 seconds after the last click.
        CancelInvoke("Changebikeandcharacterstextures");
        Invoke("Changebikeandcharacterstextures", 0.25f);
    }

    void Changebikeandcharacterstextures()
    {

        // Reading material gives each renderer its own material instance before the texture is
        // set.
        Allhelmetrender.material.mainTexture = AllHelmets[Bikeindexvalue];
        Alltoprender.material.mainTexture = AllTops[Bikeindexvalue];
        Allbottomrender.material.mainTexture = AllBottoms[Bikeindexvalue];
        Bikenametext.text = Allbikenames[Bikeindexvalue];
    }


    public void Purchasegunnow()
    {
        // The cost is read at the current index, and the unlock, refresh and deduction then all
        // use that same index.
        if (CheckCash() >= Bikescosts[Bikeindexvalue])
        {
            Unlockbikenow(Bikeindexvalue);
            CheckGuns();
            Deductcash(Bikescosts[Bikeindexvalue]);
        }
        else
        {
            Debug.Log("Load in app now");

            // When cash is short, this hands off to AdManager.BuyItem instead of unlocking.
            AdManager.instance.BuyItem(1, true, null);
        }

        CheckGuns();
        CheckCashfunc();
        Menupage.Playbuttonsound();
    }

    /// <summary>
    /// Writes defaults only for keys not yet stored, so existing progress is kept; the default
    /// unlock string has every character set to '1'.
    /// </summary>
    public static void Initializedata()
    {
        if (!PlayerPrefs.HasKey(Bikesunlocked))
        {
            PlayerPrefs.SetString(Bikesunlocked, "11111111111111111111111");

        }
        if (!PlayerPrefs.HasKey(Totalcash))
        {
            PlayerPrefs.SetInt(Totalcash, 888888888);
        }
        if (!PlayerPrefs.HasKey(Totallevelsunlocked))
        {
            PlayerPrefs.SetInt(Totallevelsunlocked, 15);
        }
    }

    void CheckCashfunc()
    {

        Availablecahtext.text = "" + CheckCash();
    }

    #region STATIC FUNCTIONS
    public static void Unlockbikenow(int indexvalue)
    {
        // Rewrites one character and stores the whole string again; indexvalue must be below the
        // string length.
        char[] X = (PlayerPrefs.GetString(Bikesunlocked).ToCharArray());

        X[indexvalue] = '1';
        PlayerPrefs.SetString(Bikesunlocked, new string(X));
    }

    public static void Addcash(int Cashvalue)
    {
        // Reads the stored total, adds Cashvalue and writes it back; a missing key reads as 0.
        PlayerPrefs.SetInt(Totalcash, PlayerPrefs.GetInt(Upgradepage.Totalcash) + Cashvalue);
    }
    public static void Deductcash(int Cashvalue)
    {
        PlayerPrefs.SetInt(Totalcash, PlayerPrefs.GetInt(Upgradepage.Totalcash) - Cashvalue);
    }
    public static int CheckCash()
    {
        return PlayerPrefs.GetInt(Totalcash);
    }
    #endregion
}
