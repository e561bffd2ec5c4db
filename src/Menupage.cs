/*
 * Drives the main menu panel and serves as a shared hub for the other menu pages through the
 * static Obj reference. Awake resets run state. Start sets the background and audio, and when the
 * scene is entered again with IsFromChallengespage set, it jumps straight to the challenge page.
 * Navigation methods play Setout, show the fade object and disable the panel one second later,
 * while the target page opens by Invoke after 0.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menupage : MonoBehaviour {
	
	/// <summary>
	/// The static helpers Showfadeobj and Playbuttonsound dereference Obj, so they only work after
	/// this Awake has run.
	/// </summary>
	public static Menupage Obj=null;

	public Animator Setanim,Bganim;
	public GameObject Fadeobj;

	public static bool Isstarted;
	public AudioSource AudiosourceMenu,Selectionaudiosource;
	/// <summary>
	/// Static fields persist across scene loads within a run, which is how Isstarted and
	/// IsFromChallengespage reach the next Start.
	/// </summary>
	public static bool Checkistwoway,Missionmode,Nightmode,IsMultiplayer,Is_Ai,IsFromChallengespage,IsFromDayNightmodepage;

	public Image Bgimage;
	public Sprite Normlabg,Levelsbg,Upgradebg;

	public GameObject Loadingset;

	public AudioSource Butttonsound;

	public Color Colorvalue;

	void Awake()
	{
		Obj = this;

		//Initialize upgrade page
		Upgradepage.Initializedata ();

		RBike.Totalstunts = 0;

		//reset to default value
        GameController.savepoint = Vector3.one; 

	}

    public void ShowChallengespage()
    {
        Missionselectionpage.Obj.Invoke("Missionselectionup", 0.5f);
        MenupageDown();

        Playbuttonsound();
    }



    void Start()
    {

       

        Bgimage.sprite = Normlabg;

        // Isstarted stays true for the rest of the run, so only later Starts can reopen the
        // challenge page.
        if (!Isstarted)
        {

            Isstarted = true;

        }
        else if (IsFromChallengespage)
        {
            ShowChallengespage();

        }

        AudiosourceMenu.Play();
        

        Selectionaudiosource.Play();

        Loadingset.SetActive(false);

        // Menu music plays and the selection track is muted; Missionselectionup swaps these.
        Obj.AudiosourceMenu.mute = false;
        Obj.Selectionaudiosource.mute = true;

        if (AdManager.instance)
            AdManager.instance.RunActions(AdManager.PageType.Menu, 1);

    }


    public void Menupageup()
	{
	
		gameObject.SetActive(true);
		Setanim.SetTrigger("Setin");
		Bgimage.gameObject.SetActive(true);
		Bgimage.sprite = Normlabg;
		BganimStatus (true, Colorvalue);

		Obj.AudiosourceMenu.mute = false;
		Obj.Selectionaudiosource.mute = true;

	}

	public void MenupageDown()
	{
		
		Setanim.SetTrigger("Setout");
		Closepopup();

	}



	public void ShowUpgradenow()
	{

		// The upgrade page opens 0.5 s later, while this panel is still within its 1 s disable
		// delay.
		Upgradepage.Obj.Invoke("Upgradeup",0.5f);
		MenupageDown();
	}

	public void ShowSettingsnow()
	{

		Settingspage.Obj.Invoke("Settingsup",0);

		Playbuttonsound();
	} 

	public void Closepopup()
	{
		Showfadeobj();
		// Disablenow fires after 1 s, so reactivating this panel within that second will see it
		// hidden again.
		Invoke("Disablenow",1);
	}

	void Disablenow()
	{
		gameObject.SetActive (false);

	}


	public static void Showfadeobj()
	{
		Obj.Fadeobj.SetActive (true);
	}



	public void Showachievements()
	{
        AdManager.instance.ShowAchievements();
    }

	public void Showleaderboard()
	{
        AdManager.instance.ShowLeaderBoards();
    }



	/// <summary>
	/// Acts on Obj rather than this instance, so any caller changes the singleton's background
	/// animator and tint.
	/// </summary>
	public void BganimStatus(bool status,Color colorvalue){

		Obj.Bganim.enabled = status;
		Obj.Bganim.GetComponent<Image>().color = colorvalue;
	}

	public static void Playbuttonsound()
	{

		Obj.Butttonsound.Play ();

	}


}
