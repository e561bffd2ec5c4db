/*
 * Hides a purchase button on enable once its content is already unlocked, based on saved
 * PlayerPrefs values. The bike count is the number of '1' characters in the string under
 * Upgradepage.Bikesunlocked, and the level count is the int under Upgradepage.Totallevelsunlocked.
 */
using UnityEngine;

public class Checkunlockbutton : MonoBehaviour {
	public enum Buttonstats
	{
		unlockallbikes,unlockallchallenges,Unlockall,Noads
	}
	/// <summary>
	/// Set per button in the Inspector; it selects which check below runs.
	/// </summary>
	public Buttonstats _Currentbuttonstatus;

	void OnEnable () {
		Checkbuttonstatus ();
	}
	
	public void Checkbuttonstatus()
	{
		
		if (_Currentbuttonstatus == Buttonstats.unlockallbikes) {
			
			int _Currentbikeunlocked = 0;
			
			// A missing key reads as an empty string, which gives a count of 0; for example "1101"
			// counts 3 bikes.
			char[] _Buttons = PlayerPrefs.GetString (Upgradepage.Bikesunlocked).ToCharArray ();
			
			for (int i = 0; i < _Buttons.Length; i++) {
				
				if (_Buttons [i] == '1')
					_Currentbikeunlocked += 1;
				
			}
			
			if (_Currentbikeunlocked >= 15) {
				gameObject.SetActive (false);
			}
			
		}
		
		if (_Currentbuttonstatus == Buttonstats.unlockallchallenges) {
			
			if (PlayerPrefs.GetInt (Upgradepage.Totallevelsunlocked) >= 10) {
				gameObject.SetActive (false);
			}
		}
		
		if (_Currentbuttonstatus == Buttonstats.Unlockall) {
			
			
			int _Currentbikeunlocked = 0;
			
			char[] _Buttons = PlayerPrefs.GetString (Upgradepage.Bikesunlocked).ToCharArray ();
			
			for (int i = 0; i < _Buttons.Length; i++) {
				
				if (_Buttons [i] == '1')
					_Currentbikeunlocked += 1;
				
			}		
			
			// Hidden only when both thresholds are met: 10 levels and 15 bikes.
			if (PlayerPrefs.GetInt (Upgradepage.Totallevelsunlocked) >= 10 && _Currentbikeunlocked >= 15) {
				gameObject.SetActive (false);
			}
		}

		if (_Currentbuttonstatus == Buttonstats.Noads) 
		{
			
			
			int _Currentbikeunlocked = 0;
			
			char[] _Buttons = PlayerPrefs.GetString (Upgradepage.Bikesunlocked).ToCharArray ();
			
			for (int i = 0; i < _Buttons.Length; i++) {
				
				if (_Buttons [i] == '1')
					_Currentbikeunlocked += 1;
				
			}		
			
			// Unlike Unlockall, either threshold alone hides this button.
			if (PlayerPrefs.GetInt (Upgradepage.Totallevelsunlocked) >= 10 || _Currentbikeunlocked >= 15) {
				gameObject.SetActive (false);
			}

		}


	}
}
