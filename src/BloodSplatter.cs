using UnityEngine;

public class BloodSplatter : MonoBehaviour {

	public Transform BloodSplatterPrefabSmall; //small blood splatter coming from any type of hit
	public Material[] SplatterMaterials; //spritesheet which defines size and color of splatter
	public float ChunkSpeed=10000;
	
	public float RandomSizeFrom=0.3f;     // Minimun size of Blood Splatter
    public float RandomSizeTo=1f;         // Maximum size of Blood Splatter
	
	public float TimeToLive=1; // This is the time that BloodChunks stay active
	public string[] AllowedTags; // The Tags the chunks stick to when colide with somthing
	
	private float Size; // The size of one chunk randomized from RandomSizeFrom-RandomSizeTo

	void Start () {
		gameObject.rigidbody.AddForce(
        Random.Range(-ChunkSpeed,ChunkSpeed),
        Random.Range(-ChunkSpeed,ChunkSpeed),
        Random.Range(-ChunkSpeed,ChunkSpeed));

        Destroy (gameObject, TimeToLive);
	}

	void OnCollisionEnter (Collision col) {
        foreach (string tag in AllowedTags) {
            if (col.gameObject.CompareTag(tag)) {
                Size=Random.Range(RandomSizeFrom, RandomSizeTo);
                BloodSplatterPrefabSmall.localScale = new Vector3(Size, Size, Size);
                int randIndex = Random.Range(0,SplatterMaterials.Length);
                ContactPoint c = col.contacts[0];
                Quaternion rot = Quaternion.FromToRotation(Vector3.up, c.normal);
                Transform blood = Instantiate(BloodSplatterPrefabSmall, c.point, rot)as Transform;
                blood.renderer.material = SplatterMaterials[randIndex];
                blood.parent = col.transform;
                Destroy (gameObject);
            }
        }
	}

}
