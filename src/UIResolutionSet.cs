using UnityEngine;

/// <summary>
/// Remaps layout values made for a 16:9 screen to the current screen's aspect.
/// </summary>
public class UIResolutionSet : MonoBehaviour {

    const float ReferenceAspect = 16f / 9f;

    static float Factor {
        get { return (float)Screen.width / Screen.height / ReferenceAspect; }
    }

    public static float newPosX(float x) {
        return x * Factor;
    }

    public static float newScaleValue(float scale) {
        return scale * Factor;
    }
}
