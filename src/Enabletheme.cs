/*
 * Activates the assigned object as soon as this component wakes.
 */
using UnityEngine;

public class Enabletheme : MonoBehaviour
{
    public GameObject Objecttoenable;
    void Awake()
    {
        Objecttoenable.SetActive(true);
    }
}
