/*
 * Fades a splatter decal in from fully transparent and then back out. With SmartDestroy it is
 * destroyed once alpha reaches zero; otherwise it is destroyed after ManualDestroyTime seconds,
 * whatever the fade state.
 */
using UnityEngine;

public class SplatterInitialization : MonoBehaviour {

	public float fadeInTime = 1;
	public float fadeOutTime = 0.05f;
	

	public bool SmartDestroy;
	public float ManualDestroyTime = 5;
	
	private bool fadeout;

	void Start () {
		// A random spin about local Y keeps repeated splatters from sharing one orientation.
		float y = Random.value * 360;
		Quaternion rot = transform.localRotation;
		Vector3 euler = rot.eulerAngles;
		euler.y = y;
		rot.eulerAngles = euler;
		transform.localRotation = rot;
		
		Color NewColor = renderer.material.color;
		NewColor.a = 0;
		renderer.material.color =NewColor;
		
		fadeout = false;
		
		if (!SmartDestroy)
			Destroy(gameObject,ManualDestroyTime);
	}
	
	void Update () {
		if(renderer.material.color.a<1 && !fadeout)
		{
			// Alpha rises by fadeInTime per second, so the default 1 reaches full opacity after
			// about one second of scaled time.
			float alfa =renderer.material.color.a+(Time.deltaTime*fadeInTime);
			Color NewColor = renderer.material.color;
			NewColor.a =alfa;
			renderer.material.color =NewColor;
		}
		else
		{
			// Once alpha reaches 1, fadeout latches true and the fade-in branch never runs again.
			fadeout=true;
		}
		
		if(fadeout)
		{
			if(renderer.material.color.a<=0 && SmartDestroy)
				Destroy(gameObject);
		}
		
		if(fadeout)
		{
			// At the default 0.05 per second, fading from full opacity to zero takes about 20
			// seconds.
			float alfa =renderer.material.color.a-(Time.deltaTime*fadeOutTime);
			Color NewColor = renderer.material.color;
			NewColor.a =alfa;
			renderer.material.color =NewColor;
		}
	}
}
