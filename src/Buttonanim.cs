/*
 * Each time the object is enabled, it scales up from zero with an easeoutback tween after
 * delayvalue seconds.
 */
using UnityEngine;

public class Buttonanim : MonoBehaviour {

	public float delayvalue=1;

	void OnEnable()
	{

		iTween.ScaleFrom(gameObject,iTween.Hash("x", 0, "y",0, "time", 0.5f,"delay",delayvalue,"easetype","easeoutback"));
	}

	void OnDisable()
	{
		// Resets the scale so that a tween stopped partway does not leave a shrunken scale for the
		// next enable to grow toward.
		transform.localScale=Vector3.one;

		iTween.Stop(gameObject);
	}
}
