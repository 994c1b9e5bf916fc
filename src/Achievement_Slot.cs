/*
 * One entry in the achievement list. Init_Slot copies the name, icon and unlocked state from
 * Achievement_Data, and Mask covers the entry while it is locked. Unlock_Slot removes the mask.
 * Open_Describe opens the detail popup only when Setting_Panel reports no popup open.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achievement_Slot : MonoBehaviour
{
    public string id_name;
    public Text tmp;
    public Image Acm_Icon;
    public GameObject Mask;
    public bool Is_Get;

    private Achievement_Data acm_data;
    public void Init_Slot(Achievement_Data data)
    {
        acm_data = data;
        id_name = data.acm_name;
        tmp.text = data.acm_name;
        // If the data has no icon, the prefab's own sprite stays.
        if (data.acm_Icon != null)
        {
            Acm_Icon.sprite = data.acm_Icon;
        }
        Is_Get = data.Is_get;
        Mask.SetActive(!data.Is_get);
    }

    public void Unlock_Slot()
    {
        this.Is_Get = true;
        Mask.SetActive(false);
    }


    public void Open_Describe()
    {
        if (SigleManger_Mono<Setting_Panel>.Instance.Is_Open_Panel)
        {
            return;
        }
        // The flag is set before spawning and cleared by Achievement_Describe when it closes, so
        // only one popup is open at a time.
        SigleManger_Mono<Setting_Panel>.Instance.Is_Open_Panel = true;
        SigleManger<PoolManager>.instatnce.spwnObj("UI/Achievement_panel/Acm_decison", SigleManger_Mono<Setting_Panel>.Instance.transform.parent).
            GetComponent<Achievement_Describe>().Init_describe_Panel(acm_data);
    }
}
