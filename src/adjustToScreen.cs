/*
 * At Start, remaps the x position through UIResolutionSet.newPosX. If ShouldScale is set, it
 * remaps the x scale through newScaleValue; scalexy remaps both x and y but is ignored when
 * ShouldScale is true. The y and z position and the z scale are unchanged.
 */
using UnityEngine;

public class adjustToScreen : MonoBehaviour
{

    public bool ShouldScale, scalexy;

    void Awake()
    {

    }



    void Start()
    {
       
        transform.position = new Vector3(UIResolutionSet.newPosX(transform.position.x), transform.position.y, transform.position.z);

        if (ShouldScale)
        {
            transform.localScale = new Vector3(UIResolutionSet.newScaleValue(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
        else if (scalexy)
        {
            transform.localScale = new Vector3(UIResolutionSet.newScaleValue(transform.localScale.x), UIResolutionSet.newScaleValue(transform.localScale.y), transform.localScale.z);
        }

    }
    void Update()
    {

    }
}
