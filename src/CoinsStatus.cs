using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved coins on its object's text.
/// </summary>
public class CoinsStatus : MonoBehaviour {

    public static CoinsStatus mee;

    void Awake() {
        mee = this;
    }

    void Start() {
        updateCoins();
    }

    public void updateCoins() {
        GetComponent<Text>().text = PlayerPrefManager.GET_COINS().ToString();
    }
}
