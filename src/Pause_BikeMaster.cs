/*
 * Declares Pause_BikeMaster, a MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

public class Pause_BikeMaster : MonoBehaviour {
}
