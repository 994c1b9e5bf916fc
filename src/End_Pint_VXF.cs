/*
 * Each time the object is enabled, a coroutine waits two seconds and then destroys the object if
 * it is still active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class End_Pint_VXF : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(Destroy_self());
    }

    public IEnumerator Destroy_self ()
    {
        yield return new WaitForSeconds(2f);
        if (gameObject.activeSelf)
        {
            Destroy(gameObject);
        }
    }
}
