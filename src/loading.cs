using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen of the scene; Instance is the last to wake.
/// </summary>
public class loading : MonoBehaviour {

    public static loading Instance;
    public GameObject LoadingScreen;

    void Awake() {
        Instance = this;
    }

    public void HandleActive(bool show) {
        LoadingScreen.SetActive(show);
    }

    public static void LoadTheLevel(string name) {
        Instance.HandleActive(true);
        SceneManager.LoadScene(name);
    }
}
