using UnityEngine;

/// <summary>
/// Offered when the bike fails: resume restarts the race, and the bike starts at the stored save
/// point (GameController.savepoint).
/// </summary>
public class ResumePage : MonoBehaviour {

    public void Open() {
        gameObject.SetActive(true);
    }

    public void Resume() {
        loading.LoadTheLevel(Missionselectionpage.Leveltoload);
    }
}
