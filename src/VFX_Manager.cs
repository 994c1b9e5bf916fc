/*
 * A singleton for visual effects. Play_VFX takes an effect from the pool, places and parents it,
 * and starts its particle system. Stop_frame slows time to 0.2, and a coroutine later sets it back
 * to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VXF_Manager : SigleManger_Mono<VXF_Manager>
{
    public float stop_time;

    public void Play_VFX(string vfx,Vector3 point,Transform parent)
    {
        var effect = SigleManger<PoolManager>.instatnce.spwnObj(vfx);

        effect.transform.position = point;
        // Setting transform.parent keeps the world position, so the point set just above still
        // holds.
        effect.transform.parent = parent;

        effect.GetComponent<ParticleSystem>().Play();
    }

    public void Stop_frame()
    {
        Time.timeScale = 0.2f;

        StartCoroutine(recover_stop());
    }

    IEnumerator recover_stop()
    {
        // WaitForSeconds counts scaled time, and the wait is stop_time multiplied by the current
        // scale. Example: with stop_time 0.5 at scale 0.2, it waits 0.1 scaled seconds, about 0.5
        // real seconds.
        yield return new WaitForSeconds( stop_time * Time.timeScale);

        Time.timeScale = 1;
    }

}

public class VFX_Name
{
    public const string Creeper_Boom = "VXF/creeper_Boom";
}
