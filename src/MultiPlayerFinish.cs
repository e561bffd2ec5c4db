/*
 * Shows the result panel of a two-player race. GameController calls Open with the outcome. Open
 * stores it, activates the panel and writes the labels; a win also starts a two-second coin
 * count-up, and when that ends the coins are credited. The prize is twice the entry fee of the
 * selected world. Start fills in names and portraits from ConnectingPlayers, and Awake publishes
 * the instance that callers reach.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiPlayerFinish : MonoBehaviour {

    public static MultiPlayerFinish Instance;
    /// <summary>
    /// OnEnable reads this, so Open assigns it before activating the panel.
    /// </summary>
    public bool IsWinner;

    public Storepage storePageRef;
    public GameObject[] objectsType1;
    public GameObject[] objectsType2;
    public GameObject[] objectsType3;
    public Text PlayerText;
    public Text OpponentText;
    public Text CoinsText;
    public GameObject Prize;

    public GameObject[] CoinRef;
    public Transform coinFin;

    public Image Player;
    public Image Opponent;
    public Text YourName;
    public Text OpponentName;
    public Button RematchButton;
    /// <summary>
    /// Indexed by the picture numbers stored in ConnectingPlayers.
    /// </summary>
    public Sprite[] AllPics;
    void Awake()
    {
        Instance = this;
    }
    void Start () {
        
        YourName.text = ConnectingPlayers.Player_Name.ToString();
        OpponentName.text = ConnectingPlayers.AiName.ToString();
        Player.sprite = AllPics[ConnectingPlayers.PlayerPicNo];
        Opponent.sprite = AllPics[ConnectingPlayers.AiProfilePicNo];
	}

    void OnEnable()
    {
        if(IsWinner)
        {
            // The winner's portrait frame is drawn at 1.2 times its size.
            Player.transform.parent.localScale = Vector3.one * 1.2f;
        }
        else
        {
            Opponent.transform.parent.localScale = Vector3.one * 1.2f;
        }
    }

    void OnDisable()
    {

    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Open(bool isWin)
    {
        IsWinner = isWin;
        gameObject.SetActive(true);
        if(isWin)
        {
            AddPrize();


            PlayerText.text = "Winner";
            OpponentText.text = "Lost";
        }
        else
        {
            PlayerText.text = "Lost";
            OpponentText.text = "Winner";

        }
        Invoke("CallRunActions", 1f);
    }

    void CallRunActions()
    {
    }

   

    void AddPrize()
    {
        Prize.SetActive(true);
        prizeText = Prize.GetComponentInChildren<Text>();
        // Subtracting 3 from selectedWorld gives the PayToPlay index: world 3 reads index 0, and
        // an entry fee of 500 shows a prize of 1000.
        prizeText.text = (SelectMultiPlayerWorld.PayToPlay[SelectWorld_BM.selectedWorld-3]*2).ToString();
        // iTween counts from 0 to the prize over 2 seconds. It calls UpdateCoinsText by name with
        // each value and then CoinsAnimFinish.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", SelectMultiPlayerWorld.PayToPlay[SelectWorld_BM.selectedWorld - 3]*2, 
            "onupdate", "UpdateCoinsText", "time", 2f, "easetype", iTween.EaseType.linear,
            "oncomplete", "CoinsAnimFinish"
            ));
    }
    /// <summary>
    /// Set in AddPrize and used by both tween callbacks.
    /// </summary>
    Text prizeText;
    void UpdateCoinsText(int val)
    {
        prizeText.text = val.ToString();
    }

    void CoinsAnimFinish()
    {
        // Coins are credited only when the tween finishes. The text is then set to the exact
        // prize, and the wallet display is refreshed.
        PlayerPrefManager.ADDCOINS(SelectMultiPlayerWorld.PayToPlay[SelectWorld_BM.selectedWorld - 3] * 2);
        prizeText.text = (SelectMultiPlayerWorld.PayToPlay[SelectWorld_BM.selectedWorld - 3] * 2).ToString();
        CoinsText.text = PlayerPrefManager.GET_COINS().ToString();
    }
    float val = 1000;
    public void Home()
    {
        AllMenuController_BikeMaster.startwithPage = 3;
        loading.LoadTheLevel("Menu");
    }

    public void Rematch()
    {
        AllMenuController_BikeMaster.startwithPage = 3;
        loading.LoadTheLevel("Menu");
        // Loads the menu at page 3, the same as Home.
        RematchButton.interactable = false;
    }

    public void GotRematchRequest()
    {
        int myCoins = PlayerPrefManager.GET_COINS();
        // A player without enough coins for the entry fee is sent to the store; otherwise nothing
        // happens here.
        if(myCoins < SelectMultiPlayerWorld.PayToPlay[SelectWorld_BM.selectedWorld - 3])
        {
            storePageRef.Storeup();
        }
        else
        {
            
        } 
    }

    public void OpenStore()
    {
        storePageRef.Storeup();
    }
    
}
