/*
 * Turns the object to face the camera every frame.
 */
using UnityEngine;

public class Sprit_item : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        transform.forward = SigleManger_Mono<Camera_Manager>.Instance.transform.position- transform.position;
    }
}
