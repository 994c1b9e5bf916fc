/*
 * Keeps the arrow counter and icon in step with the Updata_Arrow_info event, and hides the whole
 * display when the player has no bow.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Game_State_Info : MonoBehaviour
{
    [Header("Arrow_info")]
    public TextMeshProUGUI Arrow_Count_Info;

    public Image arrow_icon;




    private void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent<int>("Updata_Arrow_info", Updata_Arrow_info);
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<int>("Updata_Arrow_info", Updata_Arrow_info);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Awake has already subscribed; this call fills in the count once, so the display is right
        // before any event arrives.
        Updata_Arrow_info(SigleManger_Mono<Arrow_manager>.Instance.Arrow_Count);

    }

    public void Updata_Arrow_info(int count)
    {
        // Nothing in this class turns the object back on after this deactivation.
        if (SigleManger_Mono<Arrow_manager>.Instance.Have_Bow == false)
        {    
            gameObject.SetActive( false); 
            return;
        }

        arrow_icon.color = Color.white;
        // Zero or a negative count greys the icon: 0 shows a gray icon with text 0, while 5 shows
        // a white icon with 5.
        if (count <= 0)
        {
            arrow_icon.color = Color.gray;
        }
        Arrow_Count_Info.text = count.ToString();
    }
}
