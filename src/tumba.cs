/*
 * Pins the object to its starting rotation every frame. After Aparecer, it becomes visible, falls
 * as a solid body, and grows toward targetScale.
 */
using System;

public class tumba : UnityEngine.MonoBehaviour
{
    public float maximum;
    public bool ya;
    public float tiempo;
    public UnityEngine.Vector3 targetScale;
    public float speed;
    private UnityEngine.Quaternion rotacion;
    public virtual void Start()
    {
        rotacion = transform.rotation;
    }

    public virtual void Update()
    {
        transform.rotation = rotacion;
        if (ya)
        {
            transform.rigidbody.useGravity = true;
            transform.collider.isTrigger = false;
            // Each frame covers a fraction of the remaining gap, so the scale eases in without a
            // fixed end time.
            transform.localScale = UnityEngine.Vector3.Lerp(transform.localScale, targetScale, speed * UnityEngine.Time.deltaTime);
        }
    }

    public virtual void Aparecer()
    {
        ya = true;
        transform.renderer.enabled = true;
    }
}
