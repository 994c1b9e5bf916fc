/*
 * An inventory slot that holds item data and a count. Init_Slot fills the icon and the count text,
 * and Set_Null clears both back to the empty icon.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Item_Slot : MonoBehaviour
{
    public int Item_count;

    public Image slot_icon;

    public TextMeshProUGUI tmp;

    public Item_Data item_Data;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void Init_Slot(Item_Data data,int _count)
    {
        item_Data = data;

        Item_count = _count;

        slot_icon.sprite = data.Icon;

        tmp.text = Item_count.ToString();
        
        // A count of exactly 1 shows no number.
        if(Item_count == 1)
        { tmp.text = ""; }
    }
    public void Set_Null()
    {
        item_Data = null;

        Item_count = 0;

        slot_icon.sprite = SigleManger_Mono<Creat_Manager>.Instance.empty_icon;
        tmp.text = "";
    }

    /// <summary>
    /// Changes only the number, not the text, so the label stays as it was until Init_Slot runs
    /// again.
    /// </summary>
    public void Add_Count(int Count)
    {
        Item_count += Count;
    }

    public void Remove_count(int Count)
    {
        // Removing as many as are held, or more, sets the count to 0: holding 3 and removing 5
        // leaves 0, not -2. item_Data is kept.
        if(Item_count - Count <= 0)
        {
            Item_count = 0;
            return;
        }

        Item_count -= Count;
    }
}
