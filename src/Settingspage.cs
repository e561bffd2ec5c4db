/*
 * Runs the settings popup. Awake records the singleton and hides it, and Settingsup shows it with
 * an animation. The two sound functions set the global listener volume and a static mute flag.
 * Closing starts a fade and deactivates the popup after one second.
 */
using UnityEngine;

using UnityEngine.UI;          // Needed for UI

public class Settingspage : MonoBehaviour
{
    public Animator Setanim;
    public static bool IsMute;
    public GameObject Soundon;
    public GameObject Soundoff;

    public static Settingspage Obj = null;

    void Awake()
    {
        // Obj is set before the object hides itself, so other pages can still call Settingsup on
        // the inactive object.
        Obj = this;
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Soundonfunc()
    {
        IsMute = false;
        CheckSoundStatus();
        AudioListener.volume = 1f;

    }

    public void Soundofffunc()
    {
        IsMute = true;
        AudioListener.volume = 0f;
        CheckSoundStatus();
    }
    /// <summary>
    /// Exactly one toggle stays visible: Soundon while muted, otherwise Soundoff.
    /// </summary>
    void CheckSoundStatus()
    {
        Soundoff.SetActive(false);
        Soundon.SetActive(false);
        if (IsMute)
        {
            Soundon.SetActive(true);
        }
        else
        {
            Soundoff.SetActive(true);
        }
        Menupage.Playbuttonsound();
    }

    public void Settingsup()
    {
        gameObject.SetActive(true);
        Setanim.SetTrigger("Setin");
        CheckSoundStatus();
    }
    public void SettingsDown()
    {
        Setanim.SetTrigger("Setout");
        Closepopup();

        Menupage.Playbuttonsound();
    }



    public void ShowMenunow()
    {
        SettingsDown();
    }
    public void Closepopup()
    {
        Menupage.Showfadeobj();
        Invoke("Disablenow", 1f);
    }
    void Disablenow()
    {
        gameObject.SetActive(false);
        
    }
}
