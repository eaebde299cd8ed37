using UnityEngine;

public class cameraScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 2;
    }
	
	// Update is called once per frame
	void Update () {
        if (GameObject.FindWithTag("Player"))
        {
            float x = GameObject.FindWithTag("Player").transform.position.x;
            float y = this.transform.position.y;
            float z = GameObject.FindWithTag("Player").transform.position.z;
            this.transform.LookAt(new Vector3(x, y, z));

        } 
	}
}
