/*
 * Shows the challenge list, marks each challenge locked or unlocked from the saved unlocked-level
 * count, and turns a click on an unlocked challenge into a scene name for the upgrade page. The
 * page hides itself in Awake and opens through Missionselectionup, which switches the shared
 * Menupage background and audio to the selection state. Closing plays Setout, shows the fade and
 * disables the page after one second; onward pages open by Invoke after 0.5 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Missionselectionpage : MonoBehaviour {

	public static Missionselectionpage Obj;

	public Animator Setanim;
	public GameObject Levelscontainer;
	public GameObject Unlockallchallenges;



	/// <summary>
	/// Totallocks and Totalunlocks are parallel by index, so Totalunlocks needs at least as many
	/// entries as Totallocks.
	/// </summary>
	public List<GameObject> Totallocks;
	public List<GameObject> Totalunlocks;

	public static int Levelselectedbyuser = 3;
	/// <summary>
	/// These are static, so the chosen level and scene name stay set after this page closes.
	/// </summary>
	public static string Leveltoload="IngameMain";

    public Scrollbar _scrollrectref;
    public Color Colorvalue;
    

	/// <summary>
	/// Indexed by zero-based challenge number, so it needs an entry for each clickable challenge.
	/// </summary>
	public int[] Thememnumber;

	void Awake()
	{
		Obj = this;
		gameObject.SetActive(false);
	}

	public void Missionselectionup()
	{
		Menupage.Obj.Bgimage.gameObject.SetActive(true);
		Menupage.Obj.Bgimage.sprite = Menupage.Obj.Levelsbg;
		Menupage.Obj.BganimStatus (false,Colorvalue);
		gameObject.SetActive(true);
		Setanim.SetTrigger("Setin");

		CheckAllLevels ();

		Menupage.Obj.AudiosourceMenu.mute = true;
		Menupage.Obj.Selectionaudiosource.mute = false;

         

        int _levelchoosed = PlayerPrefs.GetInt(Upgradepage.Totallevelsunlocked);

        // Later checks overwrite earlier ones: 5 unlocked gives 0.5, and 9 or more gives 1. With 2
        // or fewer, the scroll value is left as it was.
        if(_levelchoosed>2)
        {
            _scrollrectref.value = 0.25f;
        }
        if (_levelchoosed>4)
        {
            _scrollrectref.value = 0.5f;
        }
        if (_levelchoosed>6)
        {
            _scrollrectref.value = 0.75f;
        }
        if (_levelchoosed>8)
        {
            _scrollrectref.value = 1f;
        }
        


        // Reset on every opening so that suffixes from an earlier click do not pile up.
        Leveltoload = "IngameMain";

		if(AdManager.instance)
			AdManager.instance.RunActions( AdManager.PageType.LvlSelection, Levelselectedbyuser);


	}

	public void CheckAllLevels()
	{
		
		for (int i = 0; i < Totallocks.Count; i++) {

      
            Totallocks [i].SetActive (true);
			Totalunlocks [i].SetActive (false);


			// With 3 unlocked, indices 0 to 2 show as unlocked and the rest as locked.
			if (i < PlayerPrefs.GetInt (Upgradepage.Totallevelsunlocked)) {
                Totallocks [i].SetActive (false);
				Totalunlocks [i].SetActive (true);
			}

      
        }

       

    }

    public void MissionselectionDown()
	{
		Setanim.SetTrigger("Setout");
		Closepopup();
	}

	public void Challengeclicked(int Number)
	{

		if(Number < PlayerPrefs.GetInt(Upgradepage.Totallevelsunlocked))
		{
			// Number is zero-based, while Levelselectedbyuser stores it one-based.
			Levelselectedbyuser = Number+1;
			Menupage.IsFromChallengespage=true;

			// For example, Thememnumber[0] = 2 gives "IngameMain2".
			Leveltoload = Leveltoload+""+Thememnumber[Number];
			ShowUpgradepage();

		}
		else
		{
            AdManager.instance.BuyItem(2, true);
        }

        Menupage.Playbuttonsound();

	}

    public void Loadinappnow()
    {
        AdManager.instance.BuyItem(2, true);

        Menupage.Playbuttonsound();
    }

	public void ShowUpgradepage()
	{
	
		MissionselectionDown();
			
		Upgradepage.Obj.Invoke("Upgradeup",0.5f);

        	Menupage.Playbuttonsound();
        	
        }
        
	public void ShowMenunow()
	{
		MissionselectionDown();
		Menupage.Obj.Invoke("Menupageup",0.5f);
		Menupage.Playbuttonsound();
	}

	public void Showmodenow()
	{
		MissionselectionDown();
		// Same steps as ShowMenunow.
		Menupage.Obj.Invoke("Menupageup",0.5f);
		Menupage.Playbuttonsound();
	}
	public void Closepopup()
	{
		Menupage.Showfadeobj();
		Invoke("Disablenow",1);
	}

	void Disablenow()
	{
		gameObject.SetActive (false);
		
	}

	
}
