/*
 * Scrolls the main texture leftward; the offset is time × scrollSpeed, so 4 s at 0.5 gives −2.
 */
using System;

public class tilling : UnityEngine.MonoBehaviour
{
    public float scrollSpeed = 0.5f;
    public virtual void Start() {}
    public virtual void Update()
    {
        float offset = UnityEngine.Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_MainTex", new UnityEngine.Vector2(-offset, 0f));
    }
}
