/*
 * Reuses the base box check but rebuilds its center, size and hit slot from the object's own
 * transform each frame before that check runs.
 */
using UnityEngine;

public class Slim_Obstacle : large_obstacle
{
    public override void Update()
    {
        Update_collider();
        base.Update();
    }
    public void Update_collider()
    {
        box_center =  transform.localPosition;
        box_size = transform.localScale * 0.75f;
        // E.g. y 0.5 gives Foot, 1.5 Body, 2.5 Head.
        if (transform.localPosition.y < 1)
        {
            attack_point = Equip_type.Foot;
        }
        else if (transform.localPosition.y > 2)
        {
            attack_point = Equip_type.Head;
        }
        else attack_point = Equip_type.Body;
    }
}
