/*
 * A page script whose Open shows the page by activating its own object.
 */
using UnityEngine;

public class LevelFail_BikeMaster : MonoBehaviour {

    public void Open() {
        gameObject.SetActive(true);
    }
}
