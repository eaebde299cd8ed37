/*
 * Opens a store page through Application.OpenURL when a new touch lands in a screen corner derived
 * from this object's GUITexture inset.
 */
using UnityEngine;

public class URL : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // pixelInset.x is measured from the right screen edge here: with width 800 and
                // inset x -100, touches beyond x 700 qualify, and the y test keeps those below the
                // inset's top.
                if (Input.GetTouch(i).position.x > (Screen.width + guiTexture.pixelInset.x))
                {
                    if (Input.GetTouch(i).position.y < (guiTexture.pixelInset.y + guiTexture.pixelInset.height))
                    {
                        Application.OpenURL("market://details?id=com.LansaLio.fffalling");
                    }
                }
            }
        }
	}
}
