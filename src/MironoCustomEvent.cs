/*
 * A static event that any script can raise with tellIamMoving; raising it with no subscribers does
 * nothing.
 */
using UnityEngine;

public class MironoCustomEvent : MonoBehaviour {


    public delegate void CustomEvent(GameObject gm);

    public static event CustomEvent onSomeBodyMoving;

    public static void tellIamMoving(GameObject gmm) {
        if (onSomeBodyMoving != null) {
            onSomeBodyMoving(gmm);
        }
    }

}
