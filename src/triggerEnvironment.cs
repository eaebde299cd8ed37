/*
 * When a Player-tagged collider enters, calls Enviroment on activar's environmentController.
 */
using System;

public class triggerEnvironment : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform activar;
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.tag == "Player") activar.GetComponent<environmentController>().Enviroment();
    }
}
