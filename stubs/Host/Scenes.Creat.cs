// Stand-in for the Unity player: the builder of the crafting scene (CreatScene).
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static readonly Material_type[] Materials = { Material_type.Wood, Material_type.Iron, Material_type.Gold, Material_type.Diamond };

        static void CreatScene()
        {
            var empty = Resources.Load<Sprite>("Icon/empty");
            var idle = IdleModel();
            var canvas = UI("Canvas");
            var manager = UI("Creat_Manager", canvas).AddComponent<Creat_Manager>();
            manager.empty_icon = empty;

            var table = UI("Creat_Table_Panel", canvas);
            table.AddComponent<Creat_Table_Panel>();
            manager.Creat_tabe_Contain = UI("grid", table);
            for (int i = 0; i < 9; i++) Slot("point" + i, manager.Creat_tabe_Contain);
            var craft = Btn("creat_btn", table, null);
            craft.onClick.AddListener(craft.gameObject.AddComponent<Creat_Btn>().Creat_Action);
            var clear = Btn("clear_btn", table, null);
            clear.onClick.AddListener(clear.gameObject.AddComponent<Clear_Btn>().Clear_Action);

            var view = UI("Creat_View_Panel", canvas);
            view.AddComponent<Creat_View_Panel>();
            var lists = view.AddComponent<Creat_List_manager>();
            lists.Creat_list_Contain = UI("lists", view);
            lists.Btn_Contain = UI("list_btns", view);
            lists.Return_btn = Btn("return_btn", view, lists.Retrun_Btn_Panel).gameObject;
            lists.Return_btn.SetActive(false);
            foreach (Creat_Panel name in System.Enum.GetValues(typeof(Creat_Panel)))
            {
                var panel = UI(name.ToString(), lists.Creat_list_Contain);
                // The other five pages are cast straight to Equip_type. This works because
                // Creat_Panel and Equip_type both list Head, Body, Leg, Foot and Sword as members
                // 0 to 4. For example, Creat_Panel.Sword (4) becomes Equip_type.Sword (4), and
                // each of those pages gets one recipe for each of the four materials.
                if (name == Creat_Panel.Arrow)
                {
                    Recipe(panel, "WoodBow", empty, Equip_type.Bow, Material_type.Wood);
                    var go = UI("Arrow_recipe", panel);
                    var arrow = go.AddComponent<Creat_Item_Slot>();
                    arrow.Creat_item = Creat_name.Arrow;
                    arrow.image = UI("icon", go).AddComponent<Image>();
                    arrow.empty = empty;
                    arrow.Text_contain = UI("cost", go);
                    go.AddComponent<Button>().onClick.AddListener(arrow.Add_Creat_item);
                }
                else foreach (var m in Materials) Recipe(panel, m.ToString() + name, empty, (Equip_type)(int)name, m);
                panel.SetActive(false);
                var open = Btn("open_" + name, lists.Btn_Contain, null);
                var list_btn = open.gameObject.AddComponent<Open_List_Btn>();
                list_btn.Panel_name = name;
                list_btn.tmp = Label("label", open.gameObject);
                list_btn.image = open.GetComponent<Image>();
                list_btn.icon = empty;
                open.onClick.AddListener(list_btn.open_panel);
            }

            manager.Bag_table_Contain = UI("bag", canvas);
            manager.Weapon_Contain = UI("weapons", canvas);
            manager.Weapon_Contain.SetActive(false);

            var equip = UI("Player_Equip_Panel", canvas);
            var equips = equip.AddComponent<Player_Equip_Panel>();
            equips.Equip_Contain_1 = UI("armour", equip);
            equips.Equip_Contain_2 = UI("weapon", equip);
            foreach (Equip_type part in System.Enum.GetValues(typeof(Equip_type)))
            {
                // The parts up to Foot (Head, Body, Leg, Foot) go under the armour holder, and
                // Sword and Bow go under the weapon holder.
                var go = UI("slot_" + part, part <= Equip_type.Foot ? equips.Equip_Contain_1 : equips.Equip_Contain_2);
                var slot = go.AddComponent<Equip_Slot>();
                slot.equip_type = part;
                slot.Icon = go.AddComponent<Image>();
                slot.Icon.sprite = empty;
                go.AddComponent<Button>().onClick.AddListener(slot.Remove_Weapon);
            }

            var arrows = UI("Arrow_Slot", canvas);
            var arrow_slot = arrows.AddComponent<Arrow_Slot>();
            arrow_slot.Back_Image = arrows.AddComponent<Image>();
            arrow_slot.tmp = Tmp("count", arrows);
            arrow_slot.Arrow_Icon = Resources.Load<Sprite>("Icon/Arrow");

            Btn("equip_view_btn", canvas, manager.Open_Equip_Panel);
            Btn("creat_view_btn", canvas, manager.Open_Creat_Panel);
            Btn("test_btn", canvas, manager.Test_add_item);
            var back = Btn("back_btn", canvas, null);
            back.onClick.AddListener(back.gameObject.AddComponent<Back_btn>().Spwn_Puase_Btn_creat);
            var pause = Btn("pause_btn", canvas, null);
            pause.onClick.AddListener(pause.gameObject.AddComponent<Back_btn>().Spwn_Puase_Btn_play);
        }

        static void Slot(string name, GameObject parent)
        {
            var go = UI(name, parent);
            var slot = go.AddComponent<Item_Slot>();
            slot.slot_icon = go.AddComponent<Image>();
            slot.tmp = Tmp("count", go);
        }

        static void Recipe(GameObject panel, string name, Sprite empty, Equip_type part, Material_type material)
        {
            var go = UI(name, panel);
            var recipe = go.AddComponent<Creat_Weapon_Slot>();
            recipe.Weapon_type = part;
            recipe.Weapon_mate = material;
            recipe.image = UI("icon", go).AddComponent<Image>();
            recipe.empty = empty;
            recipe.Text_contain = UI("cost", go);
            go.AddComponent<Button>().onClick.AddListener(recipe.Add_Creat_item);
        }
    }
}
