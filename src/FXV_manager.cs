/*
 * At Awake, indexes every child particle system by its GameObject name, then plays them on demand.
 * Effects can be played directly or through the "playe_VXF" event with a name and a world
 * position. The event listener is unregistered on destroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class FXV_manager : SigleManger_Mono<FXV_manager>
{
     private Dictionary<string,ParticleSystem> Vfx_dict;
     public override void Awake()
    {
        base.Awake();
        Vfx_dict = new Dictionary<string, ParticleSystem>();
        Find_All_Vfx();
        SigleManger<EventManager>.instatnce.AddEvent<string,Vector3>("playe_VXF",playe_VXF);
    }
    private void OnDestroy() {
      SigleManger<EventManager>.instatnce.RemoveEvent<string,Vector3>("playe_VXF",playe_VXF);
    }
    /// <summary>
    /// 找到所有的特效添加到字典
    /// </summary>
    public void Find_All_Vfx()
    {
        // GetComponentsInChildren also includes a ParticleSystem on this object itself. Two
        // systems sharing a name make Dictionary.Add throw.
        ParticleSystem[] temp = transform.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < temp.Length; i++)
        {
            Vfx_dict.Add(temp[i].gameObject.name,temp[i]);
        }
    }
    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="vxf_name">特效名字</param>
    /// <param name="play_point">播放的点</param>
    public void playe_VXF(string vxf_name,Vector3 play_point)
    {
            // Unknown names are ignored.
            if(Vfx_dict.TryGetValue(vxf_name,out ParticleSystem vfx))
            {
                // Stopping first restarts an effect that is already playing, at play_point.
                vfx.Stop();
                vfx.transform.position = play_point;

                vfx.Play();
            }
    }
}
