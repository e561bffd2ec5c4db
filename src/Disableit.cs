/*
 * Each time the object is enabled, it optionally snaps to pos and deactivates itself Timevalue
 * seconds later.
 */
using UnityEngine;

public class Disableit : MonoBehaviour
{

    public bool CheckPos;
    public Vector3 pos;
    public float Timevalue;

    void OnEnable()
    {
        Invoke("Disableitnow", Timevalue);
        if(CheckPos)
        {
            transform.localPosition = pos;
        }
    }
    void Disableitnow()
    {
        gameObject.SetActive(false);
    }
}
