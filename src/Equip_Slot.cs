/*
 * Holds the armor shown in one equipment slot of a given type.
 */
using UnityEngine;
using UnityEngine.UI;

public class Equip_Slot : MonoBehaviour
{
    public Equip_type equip_type;

    public Image Icon;

    public Aromr_Data Equip_aromr;

    void Start()
    {

    }
    /// <summary>
    /// Equipping stores the piece, shows its icon, takes it out of the creation manager's stock and
    /// saves the game.
    /// </summary>
    public void Equip_Weapon(Aromr_Data data)
    {

        Equip_aromr = data;

        Icon.sprite = data.Icon;

        SigleManger_Mono<Creat_Manager>.Instance.Remove_Weapon(data);

        SigleManger_Mono<SaveManager>.Instance.Save_Game_Data();
    }

    public void Remove_Weapon()
    {
        // An empty slot returns at once. Otherwise the piece is detached from the player at its
        // equip point, one is put back into stock, the empty icon is shown and the game is saved.
        if (Equip_aromr == null)
            return;

        SigleManger_Mono<player_idel>.Instance.UnEquip_Aromr(Equip_aromr.Equip_Point);

        SigleManger_Mono<Creat_Manager>.Instance.Add_Weapon(Equip_aromr, 1);

        Icon.sprite = SigleManger_Mono<Creat_Manager>.Instance.empty_icon;

        Equip_aromr = null;

        SigleManger_Mono<SaveManager>.Instance.Save_Game_Data();

    }

    //save
    public void Set_Weapon(Aromr_Data data)
    {
        // Only sets the field and the icon, with no stock change and no save, which suits
        // restoring from saved data.
        Equip_aromr = data;
        Icon.sprite = data.Icon;
    }
}
