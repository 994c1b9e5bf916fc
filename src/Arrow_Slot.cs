/*
 * Shows an arrow count in a UI slot. Two int events on the shared event manager drive it:
 * "Add_Slot" adds to the count and "Updata_Count" replaces it, and both then redraw the icon and
 * the number.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Arrow_Slot : MonoBehaviour
{
    //数量文本
    public Image Back_Image;
    public TextMeshProUGUI tmp;

    public Sprite Arrow_Icon;

    public int Cur_Count;
    private void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent<int>("Add_Slot",Add_Slot);

        SigleManger<EventManager>.instatnce.AddEvent<int>("Updata_Count", Updata_Count);
    }

    private void OnDestroy()
    {
        // Removing the same delegates that Awake registered stops the event manager from calling
        // into a destroyed slot.
        SigleManger<EventManager>.instatnce.RemoveEvent<int>("Add_Slot", Add_Slot);
        SigleManger<EventManager>.instatnce.RemoveEvent<int>("Updata_Count", Updata_Count);
    }

    public void Add_Slot(int Count)
    {
        Cur_Count += Count;

        Updata_Slot_info();
    }

    public void Updata_Count(int Count)
    {
        Cur_Count = Count;

        Updata_Slot_info();

    }

    public void Updata_Slot_info()
    {
        Back_Image.sprite = Arrow_Icon;

        tmp.text = Cur_Count.ToString();

        // Any count of 1 or less shows no number, and a count of exactly 0 also swaps in the
        // creation manager's empty icon.
        if (Cur_Count <= 1) { tmp.text = ""; }

        if (Cur_Count == 0)
            Back_Image.sprite = SigleManger_Mono<Creat_Manager>.Instance.empty_icon;
    }
}
