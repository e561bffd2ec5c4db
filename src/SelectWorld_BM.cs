using UnityEngine;

/// <summary>
/// The world menu; multiplayer worlds start at 3.
/// </summary>
public class SelectWorld_BM : MonoBehaviour {

    public static int selectedWorld = 3;
}
