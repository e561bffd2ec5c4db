/*
 * Runs a step-by-step tutorial overlay over the level editor while the static HelpMode is on.
 * Start schedules the first step: the editor buttons are disabled and the first help image is
 * shown, the inventory objects' buttons are re-enabled, and the list stops scrolling later. Each
 * Nexthelp call branches on the current Helpcount. It either hides the overlay or stores an image
 * number and a position in static fields, then shows that image at once or half a second later
 * through CallAfterDlay. ShowHelp swaps the image sprite and places and rotates a pointer arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorialhelp : MonoBehaviour {
	public GameObject Objlistpar;
	public GameObject Themeslistpar;
	public GameObject Inventorybtn;
	public GameObject Themebtn;
	public GameObject Scorebar;
	public GameObject Inventorylist;
    public GameObject Snapbtn;
    public GameObject Themesbtn;
    public GameObject Endpointbtn;
    public GameObject Startpointbtn;
    public GameObject Testlevelbtn;
    public InventoryList _Inventlist;
    public MainView _mainview;
    public static bool HelpMode = true;
    public static int Helpcount;
    public static Tutorialhelp Obj;
    public GameObject Help_images;
     public GameObject HelpHolder;

    public GameObject Arrow;

    public GameObject okBtn;
    /// <summary>
    /// HelpNum, Xpos and Ypos carry a step's values to CallAfterDlay, because Invoke runs a method
    /// by name and cannot pass arguments.
    /// </summary>
    public static int HelpNum;
    public static int Xpos;
    public static int Ypos;

    public string Allimages = "***********imgs****";
    void Awake()
    {
        HelpHolder.SetActive(false);
        Obj = this;
        if (HelpMode)
        {
            Helpcount = 0;
        }
       
    }

	// Use this for initialization
	void Start () {
        // Outside help mode nothing is disabled and no image is shown.
        if (HelpMode)
        {
            Help_images.SetActive(false);
            Invoke("Disablescrollbar", 2f);
            Invoke("Disableallbtns", 1f);
            // Checknow turns the InventoryObj buttons back on and every other list button off.
            Invoke("Checknow", 1f);
         

        }

	}
    public void Nexthelp()
    {
        Debug.Log("help count " + Helpcount);
        // Cases 1 and 7 only hide the overlay. Cases 4 and 5 set no position, so they reuse (-383,
        // 107) from case 3, and case 8 reuses (0, 0) from case 6 when the steps run in order.
        switch (Helpcount)
        {
            case 1:
                HelpHolder.SetActive(false);
                break;
            case 2:
                HelpHolder.SetActive(false);
                HelpNum = 2;
                Xpos = -401;
                Ypos = 119;
                Invoke("CallAfterDlay", 0.5f);
                break;
            case 3:
                HelpNum = 2;
                Xpos = -383;
                Ypos = 107;
                // Image 2 is shown at once at the origin with no arrow; the stored position is
                // used by the later delayed steps.
                ShowHelp(HelpNum, 0, 0, 4);
                break;
            case 4:
                HelpNum = 3;
                Invoke("CallAfterDlay", 0.5f);
                break;
            case 5:
                HelpNum = 4;
                Invoke("CallAfterDlay", 0.5f);
                break;
            case 6:
                HelpNum = 5;
                Xpos = 0;
                Ypos = 0;
                Invoke("CallAfterDlay", 0.5f);
              
                break;
            case 7:
                HelpNum = 6;
                HelpHolder.SetActive(false);
                break;
            case 8:
                HelpNum = 7;
                Invoke("CallAfterDlay", 0.5f);
                // The OK button shows at once, and image 7 follows half a second later.
                okBtn.SetActive(true);
                break;
        }
    }
    void CallAfterDlay()
    {
        // Direction 5 moves the image itself to the stored position. It matches no arrow case, so
        // the arrow stays hidden.
        ShowHelp(HelpNum, Xpos, Ypos, 5);
    }
    public void gotoEditor()
    {
        // The menu opens on page 2 after the load.
        AllMenuController_BikeMaster.startwithPage = 2;
        loading.LoadTheLevel("Menu");


    }
    /// <summary>
    /// HelpNum is 1-based: 1 selects tutImages[0]. Directions 0 to 3 rotate the arrow by 180, 90, 0
    /// and 270 degrees and show it; any other value leaves it hidden.
    /// </summary>
    public void ShowHelp(int HelpNum, float xpos = 0, float ypos = 0, int direction = 4)
    {
        HelpHolder.SetActive(true);
        Help_images.GetComponent<Image>().sprite = Help_images.GetComponent<TutSprite>().tutImages[HelpNum - 1];
        Help_images.SetActive(true);
        Arrow.transform.localPosition = new Vector3(xpos, ypos, 0);
        Arrow.SetActive(false);
        if (direction == 5)
        {
            Help_images.transform.localPosition = new Vector3(xpos, ypos, 0);
        }
        
        switch (direction)
        {
            case 0:
                Arrow.transform.localEulerAngles = new Vector3(0, 0, 180);
                Arrow.SetActive(true);
                break;
            case 1:
                Arrow.transform.localEulerAngles = new Vector3(0, 0, 90);
                Arrow.SetActive(true);
                break;
            case 2:
                Arrow.transform.localEulerAngles = new Vector3(0, 0, 0);
                Arrow.SetActive(true);
                break;
            case 3:
                Arrow.transform.localEulerAngles = new Vector3(0, 0, 270);
                Arrow.SetActive(true);
                break;
            case 4:
                Arrow.SetActive(false);
                break;

        }
       
    }

    public void Disableallbtns()
    {
        // Turning off the Button component stops clicks but leaves the button visible.
        Inventorybtn.GetComponent<Button>().enabled = false;
        Snapbtn.GetComponent<Button>().enabled = false;
        Themebtn.GetComponent<Button>().enabled = false;
        Endpointbtn.GetComponent<Button>().enabled = false;
        Testlevelbtn.GetComponent<Button>().enabled = false;

        foreach (Transform childT in Objlistpar.transform)
        {
            if (childT.name == ("InventoryObj"))
            {
                childT.GetComponent<Button>().enabled = false;
            }
        }
        // Shows image 1 at (-579, 72) with the arrow rotated 180 degrees.
        ShowHelp(1, -579, 72, 0);
    }
    void Checknow()
    {
        foreach (Transform childT in Objlistpar.transform)
        {
            if (childT.name == ("InventoryObj"))
            {
                // Every child of the list must carry a Button, because each branch reads one.
                childT.GetComponent<Button>().enabled = true;
            }
            else
            {
                childT.GetComponent<Button>().enabled = false;
            }

        }
    }

    void Disablescrollbar()
    {
        // Once this runs, two seconds after Start, the inventory list can no longer be scrolled.
        Inventorylist.GetComponent<ScrollRect>().enabled = false;

    }
    public void Disableobjbutton()
    {
        foreach (Transform childT in Objlistpar.transform)
        {
            if (childT.name == ("InventoryObj"))
            {
                childT.GetComponent<Button>().enabled = false;
            }
        }

        Inventorybtn.GetComponent<Button>().enabled = false;

    }
    public void Enableendpoint()
    {
        Endpointbtn.GetComponent<Button>().enabled = true;

    }
    public void HideRTController()
    {
            // Its only effect is to make the endpoint button clickable again.
            Enableendpoint();
    }
    public void DisbleStartPoint()
    {
        Startpointbtn.GetComponent<Button>().enabled = false;
    }
    private void Update()
    {

    }
}
