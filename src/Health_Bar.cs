/*
 * Draws one heart slot per point of the player's max health and removes one filled heart each time
 * Update_Health_Bar fires. Empty heart backgrounds are instantiated once and stay, while filled
 * hearts are taken from the pool and go back to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Health_Bar : MonoBehaviour
{
    public GameObject Health_Bar_Back;

    public GameObject Health_Bar_Item;

    public List<GameObject> Health_Item_list;

    private bool Isinit;

    private void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent("Update_Health_Bar", Update_Health_Bar);
    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Update_Health_Bar", Update_Health_Bar);
    }
    void Start()
    {
        Init_Self();
    }

    public void Init_Self()
    {
        // The flag makes Init_Self build the bar only once, whether it is first called from Start
        // or from elsewhere.
        if (Isinit)
            return;
        Isinit = true;

        Health_Item_list = new List<GameObject>();

        for (int i = 0; i < SigleManger_Mono<Player_manager>.Instance.health.maxhealth; i++)
        {
            Instantiate(Resources.Load<GameObject>("UI/Health/Health_Empty"), Health_Bar_Back.transform);
            GameObject go = SigleManger<PoolManager>.instatnce.spwnObj("UI/Health/Health", Health_Bar_Item.transform);
            Health_Item_list.Add(go);
        }
    }

    public void Update_Health_Bar()
    {
        // Always takes the last heart, so hearts disappear from the end of the list; with
        // maxhealth 3, three events leave only the empty slots.
        SigleManger<PoolManager>.instatnce.PushObj("UI/Health/Health", Health_Item_list[Health_Item_list.Count - 1]);

        Health_Item_list.RemoveAt(Health_Item_list.Count - 1);
    }
}
