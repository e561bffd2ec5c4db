using UnityEngine;

using UnityEngine.UI;          // Needed for UI
using UnityEngine.SceneManagement;

public class UIcontrol : MonoBehaviour {

    /// <summary>
    /// Static, so the value survives scene loads for the life of the process.
    /// </summary>
    public static int Levelselected = 0;    
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

}
