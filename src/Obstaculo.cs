/*
 * Kills the player on contact. When a "Player"-tagged collider enters this trigger, it sprays
 * blood, spawns an explosion, detaches the camera and the "Respawn" object, and calls Aparecer on
 * that object's tumba component. It then destroys the player, one "Enemy"-tagged object and
 * itself.
 */
using UnityEngine;

public class Obstaculo : MonoBehaviour {

	public float BloodAmount=0.5f;
	public GameObject [] BloodChunk; //small blood splatter coming from any type of hit
	public GameObject [] PositionOfBlood;

    public Transform explosion;

    public int pos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter (Collider other){
		 
        if (other.tag == "Player")
        {
            // An obstacle with pos 1 is survived only while the player's movimiento reports
            // agachado, which animacionPlayer sets while a slide clip plays. Any other pos value
            // always hits.
            if (pos != 1 || !GameObject.FindWithTag("Player").GetComponent<movimiento>().agachado)
            {
                 Damage();
                 Instantiate(explosion, other.transform.position, Quaternion.identity);
                 GameObject.FindWithTag("MainCamera").transform.parent = null;
                 GameObject.FindWithTag("Respawn").transform.parent = null;
                 GameObject.FindWithTag("Respawn").GetComponent<tumba>().Aparecer();
                 Destroy(other.gameObject);
                 Destroy(GameObject.FindWithTag("Enemy"));
                 Destroy(gameObject);
            }
        }
	}
	public void Damage()
    {
        // The loop runs while i <= BloodAmount, so the default 0.5 spawns one chunk (i=0 passes,
        // i=1 fails) and a value of 2 spawns three.
        for (int i = 0; i <= BloodAmount; i++) // Blood Fx
        {
            // Each chunk appears 1.5 units above a randomly chosen blood anchor.
            Instantiate(BloodChunk[Random.Range(0, BloodChunk.Length)], (PositionOfBlood[Random.Range(0, PositionOfBlood.Length)].transform.position) + new Vector3(0, 1.5f, 0), gameObject.transform.rotation);
        }
    }
}
