/*
 * A popup that shows one achievement's icon, name and description. Init_describe_Panel fills these
 * from Achievement_Data. The first new touch anywhere returns the popup to the pool and clears
 * Setting_Panel.Is_Open_Panel, which lets Achievement_Slot.Open_Describe open another.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achievement_Describe : MonoBehaviour
{
    public Image acm_icon;
    public Text acm_name;
    public Text descreibe;

    private void Start()
    {
        
    }

    public void Init_describe_Panel(Achievement_Data data)
    {
        acm_icon.sprite = data.acm_Icon;
        acm_name.text = data.acm_name;
        descreibe.text = data.acm_conter;
    }

    private void Update()
    {
        if (Input.touchCount > 0 )
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // The pool key is this GameObject's name.
                SigleManger<PoolManager>.instatnce.PushObj(name, gameObject);
                SigleManger_Mono<Setting_Panel>.Instance.Is_Open_Panel = false;
            }
        }
    }
}
