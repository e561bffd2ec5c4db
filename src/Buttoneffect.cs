/*
 * Gives a UI element a short punch-scale on pointer down, and resets it to the scale captured in
 * Awake each time it is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Buttoneffect : MonoBehaviour , IPointerDownHandler
{
    [HideInInspector]
    public Vector3 Scalevalues;

    void Awake()
    {
        Scalevalues = transform.localScale;
    }
    void OnEnable()
    {
        transform.localScale = Scalevalues;
    }
    public void OnPointerDown(PointerEventData ped)
    {
        iTween.PunchScale(gameObject, iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.15f));
    }
}
