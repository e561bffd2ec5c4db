using UnityEngine;

/// <summary>
/// The menu's page controller; startwithPage is the page the menu opens on.
/// </summary>
public class AllMenuController_BikeMaster : MonoBehaviour {

    public static int startwithPage;
}
