using UnityEngine;

/// <summary>
/// The player's bike, on the bike prefab's root. obj is the bike of the race; Totalstunts counts its
/// full turns and is reset by the menu.
/// </summary>
public class RBike : MonoBehaviour {

    public static RBike obj;
    public static int Totalstunts;
    public Vector3 SafePointPos_MultiPlayer;
    public SkinnedMeshRenderer Helmetrender, Jacketrender, Pantrender;
    float lastangle, turned;

    void Start() {
        lastangle = transform.eulerAngles.z;
    }

    /// <summary>
    /// Each full turn about z, either way, counts one stunt.
    /// </summary>
    void Update() {
        turned += Mathf.DeltaAngle(lastangle, transform.eulerAngles.z);
        lastangle = transform.eulerAngles.z;
        // Rounded, as a full turn back can end a hair short of -360.
        if (Mathf.RoundToInt(Mathf.Abs(turned)) >= 360) {
            Totalstunts++;
            turned -= turned > 0 ? 360 : -360;
        }
    }

    /// <summary>
    /// The finish line ends the race: in multiplayer the player wins unless the opponent got there
    /// first.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag != "Finish")
            return;
        if (Menupage.IsMultiplayer)
            GameController.Instance.MultiPlayerFinish(!BikeUpgrade.Instance.IsOpponentWin);
        else
            GameController.NotifyLevelComplete(col.transform.position);
    }

    public void SetHelmetTexture(Texture tex) {
        Helmetrender.material.mainTexture = tex;
    }

    public void SetCharJacketTexture(Texture tex) {
        Jacketrender.material.mainTexture = tex;
    }

    public void SetCharPantTexture(Texture tex) {
        Pantrender.material.mainTexture = tex;
    }

    /// <summary>
    /// A bomb wrecks the bike: it stops, and the level fails.
    /// </summary>
    public void Spike() {
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GameController.NotifyLevelFail();
    }
}
