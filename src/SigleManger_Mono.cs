/*
 * In Awake, this component base publishes the T found in the scene as Instance, and any second
 * component of the type destroys itself.
 */
using UnityEngine;

public class SigleManger_Mono<T> : MonoBehaviour where T: MonoBehaviour
{
    private static T _instance;
    public static  T Instance;

    public virtual void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this);
        }
        else
        {
            _instance = FindAnyObjectByType(typeof(T)) as T;
        }
        Instance = _instance;
    }
}
