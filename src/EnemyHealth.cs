using UnityEngine;

public class EnemyHealth : MonoBehaviour {

	public float MaxHP = 100;
	public float HP; //HitPoints..
	public bool Invincible; // Is Invincible?..

	public GameObject [] BloodChunk; //small blood splatter coming from any type of hit
	public GameObject [] PositionOfBlood;

	public float BloodAmount=0.5f;

	public Rigidbody DeadPrefab;

	// Use this for initialization
	void Start () {
		HP=MaxHP; // Starting componenets
	}

    //TEST DAMAGE !!
    void Update() {
        if (Input.GetMouseButton(0)) Damage(Random.Range(1f, 4f));
    }

    public void Damage(float dam)
    {
        if (HP >= 1)
        {
            if (!Invincible)
                HP -= dam; // Damage

            for (int i = 0; i <= BloodAmount; i++) // Blood Fx
            {
                Instantiate(BloodChunk[Random.Range(0, BloodChunk.Length)], PositionOfBlood[Random.Range(0, PositionOfBlood.Length)].transform.position, gameObject.transform.rotation);
            }

            if (HP <= 1)
            {
                Instantiate(DeadPrefab, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
    }

}
