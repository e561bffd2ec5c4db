using UnityEngine;

public class DontDestroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Keeps this object and its children alive across scene loads; a copy placed in a scene
        // loaded twice will exist twice.
        DontDestroyOnLoad(this.gameObject);
        
	}
}
