/*
 * Recycles GameObjects by key instead of destroying them. PushObj deactivates an object and
 * parents it under a per-key holder beneath a lazily created "Pool" object. spwnObj reactivates a
 * stored object, or loads and instantiates the prefab from Resources when none is stored. Keys are
 * normally the Resources path, and fresh instances are renamed to that path so callers can push
 * them back with this.name. A second overload pair keys by pool name and finds objects by a
 * "pool@obj" name. ClearPool destroys all pooled objects and empties the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : SigleManger<PoolManager>
{
    public Dictionary<string,PoolData> PoolDic = new Dictionary<string,PoolData>();
    public GameObject poolObject;
    #region spwnObj 取出对象 进入游戏场景
    /// <summary>
    /// 取出对象 进入游戏场景
    /// </summary>
    /// <param name="ObjPath"></param>
    /// <param name="pool_name">对象池的名字</param>
    /// <param name="obj_name">对象的名字</param>
    /// <returns></returns>
    public GameObject spwnObj(string ObjPath,string pool_name,string obj_name)
    {
        if(PoolDic.ContainsKey(pool_name) && PoolDic[pool_name].PoolList.Count>0 )
        {
            // Objects in this overload are named "pool@obj" and looked up by that full name.
            GameObject temp =  PoolDic[pool_name].GetObj($"{pool_name}@{obj_name}");
            // When no object with that name is stored, a new instance is made and given the same
            // composite name so it can be found here later.
            if(temp == null)
            {
                Debug.Log("1");
                GameObject temp1 = MonoBehaviour.Instantiate(Resources.Load<GameObject>(ObjPath));
                temp1.name = $"{pool_name}@{obj_name}";
                return temp1;
            }
            Debug.Log("2");
            return temp;
        }
        Debug.Log("3");
        GameObject tempObj = MonoBehaviour.Instantiate(Resources.Load<GameObject>(ObjPath));
        tempObj.name = $"{pool_name}@{obj_name}";
        return tempObj;
    }
    public GameObject spwnObj(string ObjPath)
    {
        // Pooled objects are taken in the order they were pushed, first in first out.
        if(PoolDic.ContainsKey(ObjPath) && PoolDic[ObjPath].PoolList.Count>0 )
        {
            return PoolDic[ObjPath].GetObj();
        }
        else
        {
            // If the path does not resolve, Instantiate with a null prefab throws. That exception
            // is caught, the path is logged and null is returned.
            try
            {
              GameObject tempObj = MonoBehaviour.Instantiate(Resources.Load<GameObject>(ObjPath));
              tempObj.name = ObjPath;
              return tempObj;  
            }
            catch 
            {
               Debug.Log(ObjPath);
            }
            

        }
        return null;
    }
    public GameObject spwnObj(string ObjPath,Transform Parent)
    {
        if(PoolDic.ContainsKey(ObjPath) && PoolDic[ObjPath].PoolList.Count>0 )
        {
            return PoolDic[ObjPath].GetObj(Parent);
        }
        else
        {
            GameObject tempObj = MonoBehaviour.Instantiate(Resources.Load<GameObject>(ObjPath),Parent);
            tempObj.name = ObjPath;
            return tempObj;
        }
    }
    #endregion
    #region PushObj 放回对象池中
    public void PushObj(string objName,GameObject obj)
    {
        // Pushing an already inactive object is ignored, which keeps an object from being stored
        // twice.
        if(!obj.activeSelf)
        {
            return;
        }
        if(poolObject == null)
        {
            // Created lazily under GameManager so it persists across scenes; ClearPool destroys
            // it with the pooled objects.
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = GameManager.Instance.transform;
        }
        // The first push under a key creates its holder object, named after the key.
        if(!PoolDic.ContainsKey(objName))
        {
            PoolDic.Add(objName,new PoolData(poolObject,objName));
        }
        PoolDic[objName].PushObj(obj);
    }
    #endregion
    public void PushObj(GameObject obj,string pool_name)
    {
        if(!obj.activeSelf)
        {
            return;
        }
        if(poolObject == null)
        {
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = GameManager.Instance.transform;
        }
        if(!PoolDic.ContainsKey(pool_name))
        {
            PoolDic.Add(pool_name,new PoolData(poolObject,pool_name));
        }
        PoolDic[pool_name].PushObj(obj);
    }
    /// <summary>
    /// 场景切换前清除对象池
    /// </summary>
    public void ClearPool()
    {
        // Both the holder objects and the pooled instances are destroyed; the next PushObj
        // rebuilds the Pool object.
        MonoBehaviour.Destroy(poolObject);
        poolObject = null;
        PoolDic.Clear();
    }
}
public class PoolData
{
    /// <summary>
    /// Holds stored objects in push order, with index 0 the oldest.
    /// </summary>
    public List<GameObject> PoolList ;
    public GameObject PoolDataObj ;
    GameObject TempObj ;
    public PoolData(GameObject fatherObj,string name)
    {
        PoolList = new List<GameObject>();
        PoolDataObj = new GameObject(name);
        PoolDataObj.transform.parent = fatherObj.transform;
    }
    public void PushObj(GameObject obj)
    {
        PoolList.Add(obj);
        // Parenting under the holder keeps pooled objects out of the scene root and, through
        // GameManager, alive across scene loads.
        obj.transform.parent = PoolDataObj.transform;
        obj.SetActive(false);
    }
    public GameObject GetObj()
    {
        // Callers check PoolList.Count > 0 before calling, because this indexes element 0
        // unconditionally.
        PoolList[0].transform.parent = null;
        PoolList[0].SetActive(true);
        TempObj = PoolList[0];
        PoolList.RemoveAt(0);
        if(TempObj == null)
        {
            Debug.Log("miss");
            return null;
        }
        return TempObj;
    }
    /// <summary>
    /// 根据名字从对象池取出
    /// </summary>
    /// <param name="obj_name"></param>
    /// <returns></returns>
    public GameObject GetObj(string obj_name)
    {
        GameObject temp = null;
        // The linear search returns the first stored object whose name matches exactly.
        foreach (var item in PoolList)
        {
            if(item.name == obj_name)
            {
                temp = item;
                break;
            }
        }
        if(temp == null)
        {
            return null;
        }
        temp.transform.parent = null;
        temp.SetActive(true);
        TempObj = temp;
        PoolList.Remove(temp);
        if(TempObj == null)
        {
            Debug.Log("miss");
            return null;
        }
        return TempObj;
    }
    public GameObject GetObj(Transform parent)
    {
        PoolList[0].transform.parent = parent;
        PoolList[0].SetActive(true);
        TempObj = PoolList[0];
        PoolList.RemoveAt(0);
        if(TempObj == null)
        {
            Debug.Log("miss");
            return null;
        }
        return TempObj;
    }
}
