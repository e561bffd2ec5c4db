/*
 * Sets up a race scene. Awake spawns the chosen bike prefab at a save point or level slot and
 * dresses its rider. Start then runs a once-per-second countdown on StartText that ends by
 * clearing IsGamePaused. Awake must spawn the bike before ShowChar runs, since ShowChar reads Bike
 * and then publishes its RBike as RBike.obj, which triggers and obstacles use.
 */
using UnityEngine;
using UnityEngine.UI;

public class BikeUpgrade : MonoBehaviour {
 
    public static BikeUpgrade Instance;
    public GameObject Bike;
    public static Vector3 SafePoint;


    public const int MAX_NO_OF_CHANCES = 3;
    [HideInInspector]
    public bool IsOpponentWin = false;
    public GameObject Pause;
    public Vector3 StartPosition, FinalPosition;
    public float distance;
    [HideInInspector]
    public float PointerToTravel = 1000;
    [HideInInspector]
    public Vector3 PointerInitialPosition;
    
    public static bool IsGamePaused;
    
    public static int current_bike = 1;
    public static int current_jacket = 1;
    public static int current_pant = 1;
    public static int current_helmet = 1;
    public Text StartText;
    public GameObject[] Bikepositions;
    public Texture[] helmets = new Texture[10];
    public Texture[] jackets = new Texture[10];
    public Texture[] pants = new Texture[10];

    int opponentBikeIndex = -1,count = 0,startVal =0;

    #region VOID METHODS
    void Start() {
        StartGame();
    }
    void Awake() {
        Instance = this;

        ShowBike();
        ShowChar();

    }
    /// <summary>
    /// Cycles one to three dots on StartText; count wraps with modulo, so it goes 0, 1, 2, 0.
    /// </summary>
    void waitingAnim() {
        switch (count) {
            case 0:
                StartText.text = "WAITING.";
                break;
            case 1:
                StartText.text = "WAITING..";
                break;
            case 2:
                StartText.text = "WAITING...";
                break;
        }
        count++;
        count %= 3;
    }
    public void StartGame() {
        loading.Instance.HandleActive(false);
        // Calls ShowStart after one second, then every second until ShowStart cancels itself.
        InvokeRepeating("ShowStart",1,1);
    }
    void ShowBike() {
        // The prefab name is 1-based, so index 0 loads "Bike_1". The spawn slot uses
        // Levelselectedbyuser - 1, so that value must be at least 1. A stored save point takes its place.
        Vector3 start = GameController.savepoint != Vector3.one ? GameController.savepoint : Bikepositions[Missionselectionpage.Levelselectedbyuser-1].transform.position;
        Bike = Instantiate(Resources.Load("Bike_" + (Upgradepage.Bikeindexvalue+1)) as GameObject, start, Quaternion.identity);
        Bike.SetActive(true);
    }

    void ShowChar() {
        // The one bike index picks the helmet, jacket and pant textures, so each texture array
        // needs an entry at that index.
        int bikeInd = Upgradepage.Bikeindexvalue;
        current_pant = bikeInd;
        current_jacket = bikeInd;
        current_helmet = bikeInd;
        RBike rBike = Bike.GetComponent<RBike>();
        rBike.SetHelmetTexture(helmets[current_helmet]);
        rBike.SetCharJacketTexture(jackets[current_jacket]);
        rBike.SetCharPantTexture(pants[current_pant]);
        RBike.obj = rBike;
    }

    public void ShowStart() {
        // Stops any waitingAnim repeat so the dots text cannot overwrite the countdown.
        CancelInvoke("waitingAnim");
        StartText.alignment = TextAnchor.MiddleCenter;
        // Each tick scales the text from three times its size back to normal.
        iTween.ScaleFrom(StartText.gameObject, iTween.Hash("x", 3, "y", 3));
        // Traced per one-second tick: startVal 0 shows "1", 1 shows "2", 2 shows "3", and 3 shows
        // "Go". At 4 the game unpauses, the text hides and the repeat stops, so play begins about
        // five seconds after StartGame.
        switch (startVal) {
            case 0:
                ++startVal;
                StartText.text = startVal.ToString();
                break;
            case 1:
                ++startVal;
                StartText.text = startVal.ToString();
                break;
            case 2:
                ++startVal;
                StartText.text = startVal.ToString();
                break;
            case 3:
                ++startVal;
                StartText.text = "Go";
                break;
            case 4:
                //------ Goto Game ----------
                IsGamePaused = false;
                StartText.gameObject.SetActive(false);
                CancelInvoke("ShowStart");
                break;
        }
    }

    public void SendPlayerInfo() {

    }
    #endregion
}
