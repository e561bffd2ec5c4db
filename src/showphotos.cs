/*
 * Shows the first captured screenshot in the first Image slot. It decodes capture.Photosarray[0]
 * into a texture, and afterwards clears the capture buffers.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class showphotos : MonoBehaviour {

    Texture2D[] Textures = new Texture2D[10];
    Sprite Spr1, Spr2, Spr3;
    public Image[] Image = new Image[10];
    // Use this for initialization
    void Start()
    {

        
    }

    public void ShowImage()
    {
        // The photo shown before is released first.
        if (Spr1)
        {
            Destroy(Spr1);
            Destroy(Textures[0]);
        }
        Textures[0] = new Texture2D(Screen.width,Screen.height);
        Textures[0].LoadImage(capture.Photosarray[0]);
        // The sprite covers the texture's lower-left quarter: half the screen width by half the
        // height.
        Spr1 = Sprite.Create(Textures[0], new Rect(0,0, Screen.width/2,Screen.height/2), new Vector2(0, 0));
        Image[0].overrideSprite = Spr1;
        capture.Mee.Resetcapture();

    }
}
