using UnityEngine;

public class STATICS : MonoBehaviour {

    public static int CHARACTER = 2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
