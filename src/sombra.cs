/*
 * Each frame, copies the Player-tagged object's x and z onto this object and keeps its own y, so
 * it sits directly above or below that object; nothing moves when no such object exists.
 */
using System;

public class sombra : UnityEngine.MonoBehaviour
{
    public virtual void Start() {}
    public virtual void Update()
    {
        if (UnityEngine.GameObject.FindWithTag("Player"))
        {
            UnityEngine.Vector3 position = transform.position;
            position.x = UnityEngine.GameObject.FindWithTag("Player").transform.position.x;
            transform.position = position;
            position = transform.position;
            position.z = UnityEngine.GameObject.FindWithTag("Player").transform.position.z;
            transform.position = position;
        }
    }
}
