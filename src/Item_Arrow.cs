/*
 * A pickup that adds its arrow_count to the arrow total when collected.
 */
using UnityEngine;

public class Item_Arrow : Item_object
{
    public int arrow_count;
    void Start()
    {
        Debug.Log("arrow");
    }

    public override void Update()
    {
        base.Update();
    }
    /// <summary>
    /// Replaces the base pickup events, so no score, sound or item count event is raised for
    /// arrows.
    /// </summary>
    public override void Get_Item()
    {
        SigleManger_Mono<Arrow_manager>.Instance.Add_Arrow_Count(arrow_count);
    }
}
