/*
 * A page script whose Open shows the page by activating its own object.
 */
using UnityEngine;

public class LevelComplte_BikeMaster : MonoBehaviour {

    public void Open() {
        gameObject.SetActive(true);
    }
}
