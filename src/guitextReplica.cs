using UnityEngine;

public class guitextReplica : MonoBehaviour {
    public GUIText original;
	public GUITexture imagenOriginal;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (original)
            guiText.text = original.text;
		if (original)
			guiText.enabled = original.enabled;
        if (imagenOriginal)
            guiTexture.enabled = imagenOriginal.enabled;
	}
}
