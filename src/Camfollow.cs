/*
 * Moves this camera toward a point behind and above a player transform and keeps it aimed at that
 * player. Cam runs every FixedUpdate: it damps yaw and height, then lerps the position at a speed
 * taken from the player's Rigidbody2D velocity. LateUpdate grows or shrinks height and distance
 * for the long view, which the L key toggles. For the first two seconds a fixed intro speed is
 * used instead of the velocity.
 */
using UnityEngine;

public class Camfollow : MonoBehaviour {
	
	public Transform player,playerhead;
	public GameObject wantedBike;
    /// <summary>
    /// mee points at the most recently awakened instance, and the static Islongview is shared
    /// across instances.
    /// </summary>
    public static Camfollow mee;
    float Fardistance, Normaldistance;
    public static bool Islongview;
    bool IsIntro;
    public float xvalue;

    public float Camspeed;


    public float distance = 1.0f;
	public float height = 2.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
    private float Offsetvalue = 0.05f;
    
    public float angle = 20.0f;
    void Awake()
    {
        mee = this;
        IsIntro = true;
        // Setcamnow clears IsIntro after 2 seconds, which ends the fixed intro speed used in Cam.
        Invoke("Setcamnow", 2);
      


    }

    // Use this for initialization
    void Start () {

        if (RBike.obj)
        {
            player = RBike.obj.transform;
            Islongview = false;
        }
    }


    void Setcamnow()
    {
       
       IsIntro = false;

    }

    void FixedUpdate () {
        Cam();
    }

    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            Islongview = !Islongview;
        }
        if (Islongview)
        {
            // Each frame moves height and distance by 0.05 toward their clamp limits. Starting
            // from height 3 and distance 6, height reaches 6 after 60 frames and distance reaches
            // 15 after 180.
            height += Offsetvalue; distance += Offsetvalue;

            height = Mathf.Clamp(height, 3f, 6f);
            distance = Mathf.Clamp(distance, 6, 15);
        }
        else
        {
            height -= Offsetvalue; distance -= Offsetvalue;
            height = Mathf.Clamp(height, 3f, 6f);
            distance = Mathf.Clamp(distance, 6, 15);


        }

      

    }



    void Cam()
    {

        // Nothing moves until player is set, for example by Start when RBike.obj exists.
        if (!player) { return; }

      

        // True when GameController.savepoint differs from the Vector3.one that Menupage.Awake
        // sets; it only changes the intro speed.
        bool IsSuperlongCam=GameController.savepoint != Vector3.one;

        // Calculate the current rotation angles
        var wantedRotationAngle = player.eulerAngles.y + angle;
        var wantedHeight = player.position.y + (height);

        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        
        
        Vector3 Playerpos=player.transform.position;
        // After the intro, speed follows the player's Rigidbody2D speed, so the player must carry
        // a Rigidbody2D.
        if(!IsIntro)
            Camspeed= player.GetComponent<Rigidbody2D>().velocity.magnitude;
        else
        {
            if (IsSuperlongCam)
                Camspeed = 25;
            else
                Camspeed = 2;
        }

        Playerpos -= currentRotation * Vector3.forward*distance;
        Playerpos.y = currentHeight;
        // xvalue is added before it is updated below, so this 0.5 sideways offset comes from the
        // previous call's speed.
        Playerpos.x += xvalue;
        // Speed is floored at 5, so the intro value 2 becomes 5. At or above 5, the next call
        // shifts the target 0.5 to the right.
        if (Camspeed < 5)
        {
            Camspeed =5;
            xvalue = 0;
        }
        else
            xvalue = 0.5f;

        // The lerp factor is Camspeed*deltaTime. At speed 5 with a 0.02 s step, the camera closes
        // 10% of the gap each call.
        transform.position=Vector3.Lerp(transform.position,Playerpos,Camspeed*Time.deltaTime);
        transform.LookAt(player);

        




    }
}
