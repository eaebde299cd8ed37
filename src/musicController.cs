/*
 * Keeps this object and its components alive across scene loads.
 */
using UnityEngine;

public class musicController : MonoBehaviour {
	
	void Awake (){
		DontDestroyOnLoad (gameObject);
	}
	
	void Update () {
	}
}
