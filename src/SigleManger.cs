/*
 * Lazily creates one shared instance of a class with new T() on first access to instatnce.
 */
using UnityEngine;
public class SigleManger<T>  where T:new ()
{
    private static T _instance;
    public static T instatnce
    {
        get
        {
            if(_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
