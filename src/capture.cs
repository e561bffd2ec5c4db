using UnityEngine;
using System.Collections;

/// <summary>
/// Captures up to two screenshots per run as PNG bytes, held in a static array that outlives this
/// component.
/// </summary>
public class capture : MonoBehaviour {

    public static byte[][] Photosarray = new byte[10][];
    public Texture2D[] tex = new Texture2D[10];
    private string Path1;
    public GUITexture[] Photo;
    static int Count=0;
	// Use this for initialization
    public static capture Mee;
    void Start()
    {
        Mee = this;
    }
	// Update is called once per frame
	void Update () {
	
	}

    public IEnumerator Capturedata1(bool Snap = false)
    {
        // Shots fill slots 0 and 1.
        if (Count < 2)
        {
            int slot = Count++;
            print("Count" + Count);
            // A shot from an earlier round is released before its slot is filled again.
            if (tex[slot]) Destroy(tex[slot]);
            // Width is the screen width divided by 1.75, rounded up: on a 1920-wide screen that is
            // 1098 pixels.
            tex[slot] = new Texture2D(Mathf.CeilToInt(Screen.width / 1.75f), Mathf.CeilToInt(Screen.height), TextureFormat.RGB24, false, false);
            // ReadPixels must wait for the end of the frame so the rendered screen is complete.
            yield return new WaitForEndOfFrame();
            // The read starts a quarter of the way in from the left edge.
            tex[slot].ReadPixels(new Rect(Screen.width / 4, 0, Screen.width / 1.75f, Screen.height), 0, 0);
            tex[slot].Apply();
            Photosarray[slot] = tex[slot].EncodeToPNG();
            if (Snap)
            {

            }

        }

    }
    public void Resetcapture()
    {
        // Clears every slot and restarts the count so two more shots can be taken.
        for (int i = 0; i < Photosarray.Length; i++)
        {
            Photosarray[i] = null;
        }
        Count = 0;
    }



}
