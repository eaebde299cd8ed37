/*
 * Plays a click sound on this object, waits half a second, then acts on the chosen character.
 * Choices 1 and 3 store the value in STATICS.CHARACTER and load scene 1. Choice 2 does the same
 * only when the "Shared" preference is 1; otherwise mostrarAviso shows the dimmed overlay and
 * three labels for 3.25 seconds.
 */
using System;

public class selectCharacter : UnityEngine.MonoBehaviour
{
    public int character;
    public UnityEngine.GUITexture black;
    public UnityEngine.GUIText l1;
    public UnityEngine.GUIText l2;
    public UnityEngine.GUIText l3;
    public virtual void Start()
    {
        // The overlay is set to 30% opacity, and it and the labels stay hidden until mostrarAviso
        // enables them.
        UnityEngine.Color color = black.color;
        color.a = 0.3f;
        black.color = color;
        black.enabled = false;
        l1.enabled = false;
        l2.enabled = false;
        l3.enabled = false;
    }

    public virtual void Update() {}
    /// <summary>
    /// Any character value other than 1, 2 or 3 only plays the sound.
    /// </summary>
    public virtual System.Collections.IEnumerator OnMouseDown()
    {
        audio.Play();
        yield return new UnityEngine.WaitForSeconds(0.5f);
        if (character == 1)
        {
            STATICS.CHARACTER = character;
            UnityEngine.Application.LoadLevel(1);
        }
        else
        {
            if (character == 2)
            {
                // GetInt returns 0 for a missing key, so an unset "Shared" preference shows the
                // notice.
                if (UnityEngine.PlayerPrefs.GetInt("Shared") != 1) StartCoroutine_Auto(mostrarAviso());
                else
                {
                    STATICS.CHARACTER = character;
                    UnityEngine.Application.LoadLevel(1);
                }
            }
            else if (character == 3)
            {
                STATICS.CHARACTER = character;
                UnityEngine.Application.LoadLevel(1);
            }
        }
    }

    public virtual System.Collections.IEnumerator mostrarAviso()
    {
        black.enabled = true;
        l1.enabled = true;
        l2.enabled = true;
        l3.enabled = true;
        yield return new UnityEngine.WaitForSeconds(3.25f);
        black.enabled = false;
        l1.enabled = false;
        l2.enabled = false;
        l3.enabled = false;
    }
}
