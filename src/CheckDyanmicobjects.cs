/*
 * Drives level obstacles whose behavior is picked by _Currentobjecttype. Each type reads its own
 * group of fields, with Jumpanim shared by the jump and Sidefall types. Start hides the object's
 * renderer and, for Pathbreak, shows the intact piece and hides the broken one.
 * CheckObjectBehaviournow runs the chosen effect when called, as Checktrigger does on entering a
 * Dynamictriggers collider. Blastset also schedules its barrels to disappear.
 */
using UnityEngine;


using UnityEngine.UI;

public class CheckDyanmicobjects : MonoBehaviour
{
    public enum Typeofobject
    {
        Fallingsphere,
        Pathbreak,
        Normaljump,
        Heavyjump,
        Sidefall,
        Fallaside,
        Enabelobject,
        Blastset
    }
    public Typeofobject _Currentobjecttype;
    #region Fsphere
    [Header("Fallingsphere")]
    public Rigidbody Sphereobj;
    #endregion
    #region pathbreak
    [Header("Pathbreak")]
    public GameObject Disableobject;
    public GameObject Enableobject;
    #endregion
    #region Normaljump
    [Header("Normaljump")]
    public Animator Jumpanim;
    #endregion
    #region Fallaside
    [Header("Fallaside")]
    public Rigidbody2D Bodyobj;
    #endregion
    #region mineatview
    [Header("EnableObject")]
    public GameObject Objectotbeenable;
    #endregion
    #region Mine Blast
    [Header("Blastset")]
    public Rigidbody[] Barellobjs;
    public GameObject[] Allfireobjs;
    public GameObject Forcedir;
    public GameObject Enableobj;
    #endregion
    void Start()
    {
        if (GetComponent<Renderer>())
        {
            // Keeps the trigger volume invisible during play.
            GetComponent<Renderer>().enabled = false;
        }

        if (_Currentobjecttype == Typeofobject.Pathbreak)
        {
            Disableobject.SetActive(true);
            Enableobject.SetActive(false);
        }
    }
    public void CheckObjectBehaviournow()
    {
        if (_Currentobjecttype == Typeofobject.Fallingsphere)
        {

            // Turning off isKinematic hands the sphere to physics so it starts falling.
            Sphereobj.isKinematic = false;
        }
        if (_Currentobjecttype == Typeofobject.Pathbreak)
        {
            Disableobject.SetActive(false);
            Enableobject.SetActive(true);

            if (GetComponent<AudioSource>())
            {
                GetComponent<AudioSource>().Play();
            }

        }

        if (_Currentobjecttype == Typeofobject.Normaljump)
        {
            // An impulse scaled by mass gives a velocity change of 20 units along the bike's up
            // vector, whatever the mass; Heavyjump uses 70.
            RBike.obj.GetComponent<Rigidbody2D>().AddForce(RBike.obj.GetComponent<Rigidbody2D>().mass * 20f * RBike.obj.transform.up, ForceMode2D.Impulse);
            Jumpanim.SetTrigger("Normaljump");
        }
        if (_Currentobjecttype == Typeofobject.Heavyjump)
        {
            RBike.obj.GetComponent<Rigidbody2D>().AddForce(RBike.obj.GetComponent<Rigidbody2D>().mass * 70f * RBike.obj.transform.up, ForceMode2D.Impulse);
            Jumpanim.SetTrigger("Heavyjump");

            // After the heavy launch, every 3D Rigidbody under the bike has its velocity and spin
            // zeroed. The 2D body that received the impulse is untouched.
            Rigidbody[] Obs = RBike.obj.GetComponentsInChildren<Rigidbody>();
            for (int i = 0; i < Obs.Length; i++)
            {
                Obs[i].velocity = Vector3.zero;
                Obs[i].angularVelocity = Vector3.zero;

                Debug.Log("No of times...");
            }

        }
        if (_Currentobjecttype == Typeofobject.Sidefall)
        {
            Jumpanim.SetTrigger("Sidefall");
        }
        if (_Currentobjecttype == Typeofobject.Fallaside)
        {

            // Releases the 2D body to gravity so it falls aside.
            Bodyobj.isKinematic = false;
        }

        if (_Currentobjecttype == Typeofobject.Enabelobject)
        {
            Objectotbeenable.SetActive(true);
        }
        if (_Currentobjecttype == Typeofobject.Blastset)
        {
            Enableobj.SetActive(true);
            for (int i = 0; i < Allfireobjs.Length; i++)
            {
                Allfireobjs[i].SetActive(true);
            }
            for (int i = 0; i < Barellobjs.Length; i++)
            {
                Barellobjs[i].isKinematic = false;
                // Applies an explosion of force 2000 centered one unit behind each barrel along
                // its right axis, with radius 100 and upward modifier 100. A steady push of 1000
                // along right follows.
                Barellobjs[i].AddExplosionForce(2000f, Barellobjs[i].transform.position - Barellobjs[i].transform.right, 100f, 100f);

                Barellobjs[i].AddForce(Barellobjs[i].transform.right * 1000f, ForceMode.Force);
            }
            // Cancelling first restarts the ten-second timer if the blast fires again, so only one
            // disable runs.
            CancelInvoke("Disablebarells");
            Invoke("Disablebarells", 10f);
        }
    }
    void Disablebarells()
    {
        if (_Currentobjecttype == Typeofobject.Blastset)
        {
            for (int i = 0; i < Barellobjs.Length; i++)
            {
                Barellobjs[i].gameObject.SetActive(false);
            }
        }
    }
}
