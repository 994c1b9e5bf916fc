/*
 * On Awake and whenever the "init_contain" event fires, every listed child is handed to the pool
 * under the part of its name before the first "@". The listener is removed again on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
//表格预制体
public class Ground_Contain : MonoBehaviour
{
    public  List<GameObject> childs;

    private void Awake()
    {
        init_contain();
        SigleManger<EventManager>.instatnce.AddEvent("init_contain", init_contain);
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("init_contain", init_contain);
    }

    public void init_contain ()
    {
        Debug.Log("comt");
        foreach (var item in childs )
        {
            SigleManger<PoolManager>.instatnce.PushObj(item,item.name.Split("@")[0]);
        }
    }
}
