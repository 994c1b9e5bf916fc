/*
 * An inventory slot for an armor piece with a stack count. Clicking it raises the
 * Equip_Aromr_To_Slot event with that armor and plays an equip sound; listeners of that event do
 * the equipping.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Weapon_Slot : MonoBehaviour
{
    public Aromr_Data Cur_Aromr_Data;

    public Creat_Data Cur_Creat_Data;

    public Image Slot_Image;

    public TextMeshProUGUI tmp;

    public int Weapon_count;
  
    void Start()
    {
        
    }

   

    public void Update_count(int value)
    {
        // The value is added to the count, not assigned, so calling Initi_Slot on a slot that
        // already has a count adds to it. A total of exactly 1 shows no number.
        Weapon_count += value;

        tmp.text = Weapon_count.ToString();

        if (Weapon_count == 1)
        { tmp.text = ""; }
    }
    public void Initi_Slot(Aromr_Data Data,int count)
    {
        Cur_Aromr_Data = Data;

        Slot_Image.sprite = Data.Icon;

        Update_count(count);
    }

    public void Equip_Weapon()
    {
        // Does nothing when the slot holds no armor.
        if (Cur_Aromr_Data != null)
        {
            SigleManger<EventManager>.instatnce.InvokEvent<Aromr_Data>("Equip_Aromr_To_Slot", Cur_Aromr_Data);
            SigleManger_Mono<Audio_Manager>.Instance.Player_Audio("equip");
        }
    }

   
}
