using UnityEngine;

/// <summary>
/// The editor guide's pictures, one a step.
/// </summary>
public class TutSprite : MonoBehaviour {

    public Sprite[] tutImages;
}
