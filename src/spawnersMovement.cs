/*
 * Moves a spawner rig around referencia and repeatedly repositions a fixed set of obstacles. Each
 * frame Update faces referencia, slides sideways, and moves 0.5 units toward referencia whenever
 * its distance differs from the starting distance by more than 1. Start loops forever over
 * /Bombs/obs1–obs9 and the matching sombra objects. Each pass waits 1 to 2.3 seconds, places the
 * obstacle at one of three spawners facing the player, and puts the shadow at spawner4.
 */
using System;

public class spawnersMovement : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform referencia;
    public float speed;
    public float distancia;
    public UnityEngine.Transform spawner1;
    public UnityEngine.Transform spawner2;
    public UnityEngine.Transform spawner3;
    public UnityEngine.Transform spawner4;
    public virtual System.Collections.IEnumerator Start()
    {
        UnityEngine.Transform obs = null;
        // This starting radius is measured once; Update compares each frame's distance against it.
        distancia = UnityEngine.Vector3.Distance(referencia.position, transform.position);
        int contador = 1;
        for (;;)
        {
            // When obs{n} is not found, obs keeps the previously found obstacle, which is then
            // moved again.
            if (UnityEngine.GameObject.Find("/Bombs/obs" + contador)) obs = UnityEngine.GameObject.Find("/Bombs/obs" + contador).transform;
            float time = UnityEngine.Random.Range(1f, 2.3f);
            yield return new UnityEngine.WaitForSeconds(time);
            // The integer Random.Range excludes its upper bound, so num is 1, 2 or 3 and one
            // branch always runs.
            int num = UnityEngine.Random.Range(1, 4);
            if (num == 1)
            {
                obs.position = spawner1.position;
                if (UnityEngine.GameObject.FindWithTag("Player")) obs.LookAt(UnityEngine.GameObject.FindWithTag("Player").transform);
                // pos records which spawner, 1 to 3, placed the obstacle.
                if (obs.GetComponent<Obstaculo>()) obs.GetComponent<Obstaculo>().pos = 1;
            }
            else if (num == 2)
            {
                obs.position = spawner2.position;
                if (UnityEngine.GameObject.FindWithTag("Player")) obs.LookAt(UnityEngine.GameObject.FindWithTag("Player").transform);
                if (obs.GetComponent<Obstaculo>()) obs.GetComponent<Obstaculo>().pos = 2;
            }
            else if (num == 3)
            {
                obs.position = spawner3.position;
                if (UnityEngine.GameObject.FindWithTag("Player")) obs.LookAt(UnityEngine.GameObject.FindWithTag("Player").transform);
                if (obs.GetComponent<Obstaculo>()) obs.GetComponent<Obstaculo>().pos = 3;
            }
            UnityEngine.Transform sombra = UnityEngine.GameObject.Find("/Bombs/sombra" + contador).transform;
            sombra.position = spawner4.position;
            contador++;
            // Example: after obs9, contador becomes 10 and wraps to 1, reusing the nine objects in
            // order.
            if (contador > 9) contador = 1;
        }
    }

    public virtual void Update()
    {
        transform.LookAt(referencia);
        transform.Translate(-speed * UnityEngine.Time.deltaTime, 0f, 0f);
        float actual = UnityEngine.Vector3.Distance(referencia.position, transform.position);
        if (UnityEngine.Mathf.Abs(actual - distancia) > 1) transform.Translate(0f, 0f, 0.5f);
    }
}
