using UnityEngine;

public class puntaje : MonoBehaviour {

    public float tiempo = 0;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (GameObject.FindWithTag("Player"))
        {
            tiempo += Time.deltaTime / 2;
            guiText.text = Mathf.FloorToInt(tiempo).ToString();
        }
	}
}
