/*
 * Handles the end of a single race in the level scene: static NotifyLevelFail and
 * NotifyLevelComplete raise static events, and the enabled controller answers them by playing
 * sounds and opening the resume, fail or complete page. On completion it fills the summary texts,
 * pays cash and unlocks the next level. Static flags (isLevelCompleted, isResumePage, isLevelFail)
 * make each page open once per run, and Start clears them. Each fail in non-AI mode lowers that
 * level's reward, down to a floor of half its fixed value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class GameController : MonoBehaviour
{


    public LevelComplte_BikeMaster lvlCompleteScriptRef;

    public Pause_BikeMaster pauseScriptRef;

    public ResumePage _resumepage;
    public LevelFail_BikeMaster _levelfailpage;
    public GameObject GameOver;

    public GameObject LoadingPage;

    /// <summary>
    /// Slot order on both pages: 0 stunts, 1 level score, 2 reward, 3 current cash.
    /// </summary>
    public Text[] Levelcompletetexts, Levelfailtexts;

    public static int TotalScore = 0;
    int flips;
    int LvlScore;

    public static GameController Instance;

    /// <summary>
    /// Base reward per level, indexed by level minus one: 1000 plus 500 per later level, so level 3
    /// reads index 2, which holds 2000.
    /// </summary>
    public static int[] fixedscores = new int[30] {1000, 1500, 2000, 2500, 3000,
        3500,4000,4500,5000,5500, 6000,6500,7000,7500, 8000, 8500, 9000, 9500, 10000, 10500,
        11000,11500,12000, 12500, 13000, 13500, 14000, 14500, 15000, 15500
    };
    /// <summary>
    /// Starts equal to fixedscores and is lowered by failures; as a static it keeps those cuts
    /// across scene reloads.
    /// </summary>
    public static int[] levelscores = new int[30] {1000, 1500, 2000, 2500, 3000,
        3500,4000,4500,5000,5500, 6000,6500,7000,7500, 8000, 8500, 9000, 9500, 10000, 10500,
        11000,11500,12000, 12500, 13000, 13500, 14000, 14500, 15000, 15500
    };


    public static int starsCollected = 0;

    public static Vector3 savepoint = Vector3.one;

    public static bool isResumePage = false;
    public static bool isLevelFail = false;

    public static int totalFails = 0;
    public static string WonedReward = "0";

    public static bool isLevelCompleted = false;

    /// <summary>
    /// level failed
    /// </summary>
    public delegate void LevelFail();
    public static event LevelFail levelFailEvent;

    /// <summary>
    /// level complete
    /// </summary>
    public delegate void LevelComplete();
    public static event LevelComplete levelCompleteEvent;

    public GameObject Lcunlockbike, Lcunlocklevels, Lfunlockbike, Lfunlocklevels;
    public static bool ShownLc, Shownlf;

    void Start()
    {
        LoadingPage.SetActive(false);
        WonedReward = "0";

        Instance = this;
        isResumePage = false;
        isLevelFail = false;
        isLevelCompleted = false;
        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.InGame, 1, 0);
        }
    }

    void OnApplicationPause()
    {
    }







    void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so the static events reach only a
        // controller that is enabled.
        levelFailEvent += levelFailed;
        levelCompleteEvent += levelCompleted;
        isLevelCompleted = false;
    }

    void OnDisable()
    {
        levelFailEvent -= levelFailed;
        levelCompleteEvent -= levelCompleted;
    }

    public void ShowResumePage()
    {  
        // Opens the page once; a later fail in the same run does nothing until Start clears the
        // flag.
        if (!isResumePage)
        {

            isResumePage = true;
            _resumepage.Open();
        }
    }

    public void ShowLevelFialPage()
    {
        // Once a result is settled, the fail page is not shown.
        if (isLevelCompleted)
        {
            return;
        }
        if (!isLevelFail)
        {
            isLevelFail = true;

            // A failed run shows its stunt count, zero score and zero reward, and the cash the
            // player already holds.
            Levelfailtexts[0].text = string.Empty + RBike.Totalstunts;
            Levelfailtexts[1].text = " 0 ";
            Levelfailtexts[2].text = "0";
            Levelfailtexts[3].text = string.Empty + Upgradepage.CheckCash();


            _levelfailpage.Open();
            savepoint = Vector3.one;
            Lfunlockbike.SetActive(false);
            Lfunlocklevels.SetActive(false);
            // Turned off and then on, so Unity runs the object's OnDisable and OnEnable before it
            // ends up active.
            Lfunlocklevels.SetActive(true);
        }
    }
    public void ShowLoading()
    {
        LoadingPage.SetActive(true);

    }

    void levelFailed()
    {
        Debug.Log("-- level failed " + Missionselectionpage.Levelselectedbyuser);
        if (SoundManager.obj)
        {
            SoundManager.obj.StopBgM();
            SoundManager.obj.PlaySource1Clip(1, 0.5f);
            SoundManager.obj.stopBikeSound();
        }

        // In AI mode the run ends through LevelFailed and returns before the score cut below.
        if (!Menupage.Is_Ai)
        {
            ShowResumePage();

        }
        else
        {
            LevelFailed();
            return;
        }

        // Levelselectedbyuser is 1-based. For level 2 (fixed 1500), a fail takes 1500 to 1400. The
        // clamp keeps the value in 750..1500, so an eighth fail (700) stays at 750.
        levelscores[Missionselectionpage.Levelselectedbyuser - 1] -= 100;
        levelscores[Missionselectionpage.Levelselectedbyuser - 1] = Mathf.Clamp(levelscores[Missionselectionpage.Levelselectedbyuser - 1], (fixedscores[Missionselectionpage.Levelselectedbyuser - 1] / 2), fixedscores[Missionselectionpage.Levelselectedbyuser - 1]);
    }


    void failRunActions()
    {
    }

    public void LevelFailed()
    {
        if (isLevelCompleted)
        {
            return;
        }
        if (SoundManager.obj)
        {
            SoundManager.obj.StopBgM();
            SoundManager.obj.PlaySource1Clip(0, 1);
        }
        if (SoundManager.obj)
        {
            SoundManager.obj.PlaySource3Clip(0, 0, " no char sound");
        }

        // Sets isLevelCompleted, so later fail or complete calls return early.
        StopCamera();
    }
    public void levelCompleted()
    {
        if (isLevelCompleted)
        {
            return;
        }
        if (SoundManager.obj)
        {
            SoundManager.obj.StopBgM();
            SoundManager.obj.PlaySource1Clip(0, 1);

        }
        if (SoundManager.obj)
        {
            SoundManager.obj.PlaySource3Clip(0, 0, " no char sound");
        }

        // Set before the delayed page, the effects and the payout, so a repeat call returns at the
        // guard above.
        isLevelCompleted = true;
        // Invoke calls the method named "Open" on that component after 1.5 seconds.
        lvlCompleteScriptRef.Invoke("Open", 1.5f);
        StartCoroutine(showLevelCompAnim());

        DisplaySummary();

        Lcunlockbike.SetActive(false);
        Lcunlocklevels.SetActive(false);
        ShownLc = true;
        Lcunlocklevels.SetActive(true);

    }


    void DisplaySummary()
    {
        // Reward is the level score plus 100 per stunt: a score of 2000 with 4 stunts adds 2400
        // cash. Finishing level 5 while the stored count is 5 stores 6, and replaying an older
        // level changes nothing.
        LvlScore = levelscores[Missionselectionpage.Levelselectedbyuser - 1];
        Levelcompletetexts[0].text = string.Empty + RBike.Totalstunts;
        Levelcompletetexts[1].text = string.Empty + LvlScore;
        Upgradepage.Addcash(LvlScore + (RBike.Totalstunts * 100));
        Levelcompletetexts[2].text = string.Empty + (LvlScore + (RBike.Totalstunts * 100));
        Levelcompletetexts[3].text = string.Empty + Upgradepage.CheckCash();
        if (Missionselectionpage.Levelselectedbyuser >= PlayerPrefs.GetInt(Upgradepage.Totallevelsunlocked))
        {
            PlayerPrefs.SetInt(Upgradepage.Totallevelsunlocked, Missionselectionpage.Levelselectedbyuser + 1);
        }
        savepoint = Vector3.one;
    }



    void StopCamera()
    {
        isLevelCompleted = true;

    }


    /// <summary>
    /// Written by NotifyLevelComplete before the event fires, and read by showLevelCompAnim to
    /// place the effects.
    /// </summary>
    static Vector3 lcEffectsPos = Vector3.zero;

    public static void NotifyLevelFail()
    {
        Debug.Log("Notifying level fail..");
        if (!isLevelCompleted)
        {
            levelFailEvent();
        }
    }
    public static void NotifyLevelComplete(Vector3 position)
    {
        // Effects are centred 6 units below the given position.
        lcEffectsPos = position + new Vector3(0, -6, 0);
        Debug.Log("pos to celebrate");
        levelCompleteEvent();
    }

    /// <summary>
    /// showLevelCompAnim reads only indices 0 to 2.
    /// </summary>
    float[] xpos = new float[] { 3.0f, 1.5f, 0, 3.0f, 1.5f, 0 };

    IEnumerator showLevelCompAnim()
    {
        GameObject eff = Instantiate(GameEffectsControler.instance.particleSystems[0]);
        // Subtracting (3, -3, 0) puts the first effect 3 units left of and 3 units above the
        // centre.
        eff.transform.position = lcEffectsPos - new Vector3(xpos[0], -3, 0);
        // Three end effects appear half a second apart, using the first three xpos offsets.
        for (int i = 0; i < 3; i++)
        {
            eff = Instantiate(GameEffectsControler.instance.EndParticleEffects[i]);
            eff.transform.position = lcEffectsPos - new Vector3(xpos[i], 0, 0);
            yield return new WaitForSeconds(0.5f);
        }

    }
    public void moreGames()
    {
        AdManager.instance.ShowMoreGames();
    }

    public void GoHome()
    {
        // Clears the fail count when the player returns to the menu.
        loading.LoadTheLevel("Menu");
        totalFails = 0;
    }

   /// <summary>
   /// Setting isLevelCompleted also makes the fail and complete handlers return early afterwards.
   /// </summary>
   public void MultiPlayerFinish(bool isWin)
    {
        // Each of the bike's colliders reaches the finish, and a failed race is over: one result.
        if (isLevelCompleted)
        {
            return;
        }
        isLevelCompleted = true;
        // global:: is needed because this method has the same name as the class.
        global::MultiPlayerFinish.Instance.Open(isWin);
    }
}
