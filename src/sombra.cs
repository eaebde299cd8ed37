using System;

[System.Serializable]
public class sombra : UnityEngine.MonoBehaviour
{
    public sombra() {}
    public virtual void Start() {}
    public virtual void Update()
    {
        // Only x and z follow the player, so the shadow keeps its own height. Nothing moves while
        // no object is tagged Player.
        if (UnityEngine.GameObject.FindWithTag("Player"))
        {
            float x = UnityEngine.GameObject.FindWithTag("Player").transform.position.x;
            UnityEngine.Vector3 position = transform.position;
            position.x = x;
            transform.position = position;
            float z = UnityEngine.GameObject.FindWithTag("Player").transform.position.z;
            position = transform.position;
            position.z = z;
            transform.position = position;
        }
    }
}
