/*
 * Shows the store popup with the player's cash, read through Upgradepage.CheckCash, and can hand
 * off to the upgrade page. Showupgradenow starts closing this popup and calls Upgradeup half a
 * second later, before this page's own one-second disable.
 */
using UnityEngine;

using UnityEngine.UI;          // Needed for UI

public class Storepage : MonoBehaviour
{

    public static Storepage Obj;
    public Animator Setanim;
    public static bool IsMute;
    public Text Availablecashtext;

    void Awake()
    {
        Obj = this;
        // Hidden on wake; Storeup reactivates it.
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }
    public void Storeup()
    {
        gameObject.SetActive(true);
        Setanim.SetTrigger("Setin");
        CheckCash();
    }
    public void StoreDown()
    {
        Setanim.SetTrigger("Setout");
        Closepopup();
    }
    public void Showupgradenow()
    {
        StoreDown();
        Upgradepage.Obj.Invoke("Upgradeup",0.5f);
        Menupage.Playbuttonsound();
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
    void CheckCash()
    {
        Availablecashtext.text = "" + Upgradepage.CheckCash();
    }
}
