using UnityEngine;

/// <summary>
/// The opponent's bike in multiplayer; Safepoint_op is its last save point.
/// </summary>
public class RBikeOpponent : MonoBehaviour {

    public static RBikeOpponent Instance;
    public Vector3 Safepoint_op;

    void Awake() {
        Instance = this;
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Finish")
            BikeUpgrade.Instance.IsOpponentWin = true;
    }
}
