/*
 * Fades a pooled pair of trail sprites from opaque to transparent over life_time seconds. When
 * that time has passed, it returns the object to the pool under its own name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Arrow_Tail : MonoBehaviour
{
    public float life_time;
    float alph;
    public SpriteRenderer pr_1;
    public SpriteRenderer pr_2;
    void Update()
    {
        alph -= Time.deltaTime * (1f / life_time);
        pr_1.color = new Color(1,1,1,alph);
        pr_2.color = new Color(1,1,1,alph);
    }
    private void OnEnable() {
        // Reset on every enable because pooled tails are reused.
        alph = 1;
        StartCoroutine(life_action());
    }
    IEnumerator life_action()
    {
        yield return new WaitForSeconds(life_time);
        SigleManger<PoolManager>.instatnce.PushObj(this.name,this.gameObject);
    }
}
