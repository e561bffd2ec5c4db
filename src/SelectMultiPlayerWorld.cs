using UnityEngine;

/// <summary>
/// The multiplayer world menu; PayToPlay is each world's entry fee, from world 3 up.
/// </summary>
public class SelectMultiPlayerWorld : MonoBehaviour {

    public static int[] PayToPlay = { 500, 1000, 2000 };
}
