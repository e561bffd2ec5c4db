/*
 * Watches 3D trigger entries by tag. Dynamictriggers colliders get their CheckDyanmicobjects
 * behavior run, and Longview or Normalview colliders switch Camfollow.Islongview on or off.
 */
using UnityEngine;



public class Checktrigger : MonoBehaviour
{

    void Start()
    {

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Dynamictriggers")
        {
            if (col.GetComponent<CheckDyanmicobjects>())
            {
                col.GetComponent<CheckDyanmicobjects>().CheckObjectBehaviournow();
            }
        }
        if (col.tag == "Longview")
        {
            Camfollow.Islongview = true;
        }

        if (col.tag == "Normalview")
        {
            Camfollow.Islongview = false;
        }
    }
}
