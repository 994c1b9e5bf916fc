/*
 * While play is set, calls Play on this object's Animation component every frame.
 */
using UnityEngine;

public class anim_test : MonoBehaviour
{
    public bool play;
    private void Start()
    {
        
    }
    private void Update()
    {
        if (play)
        {
            GetComponent<Animation>().Play();
        }
    }
}
