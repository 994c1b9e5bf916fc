/*
 * Crafting-screen buttons. Creat_Btn mirrors the clear button: it is hidden at start and toggled
 * by "Show_Creat" and "Hide_Creat". On press it creates a weapon through Creat_Manager, hides
 * itself and raises "Hide_Clear". Open_List_Btn shows a slot label and icon and broadcasts its
 * Creat_Panel value on "Open_Creat_panel", and Creat_info_UI shows an icon with a count.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Creat_Btn : MonoBehaviour
{
    private void Awake() {
        SigleManger<EventManager>.instatnce.AddEvent("Hide_Creat", Hide_Creat);
        SigleManger<EventManager>.instatnce.AddEvent("Show_Creat", Show_Creat);
        // Registered before deactivation, so "Show_Creat" can still reach this inactive object.
        gameObject.SetActive(false);
    }

    private void OnDestroy() {
        SigleManger<EventManager>.instatnce.RemoveEvent("Hide_Creat", Hide_Creat);
        SigleManger<EventManager>.instatnce.RemoveEvent("Show_Creat", Show_Creat);
    }
    private void Start() {
       
    }

    public void Creat_Action() {
        SigleManger_Mono<Creat_Manager>.Instance.Creat_Weapon();
        Hide_Creat();
        SigleManger<EventManager>.instatnce.InvokEvent("Hide_Clear");
    }

    public void Hide_Creat() {
        gameObject.SetActive(false);
    }
    public void Show_Creat() {
        gameObject.SetActive(true);
    }

    public void play_push_anim(GameObject obj) {
        obj.transform.localScale *= 0.8f;
        SigleManger_Mono<Audio_Manager>.Instance.Play_Button("Button");
    }
    public void play_Up_anim(GameObject obj) {
        obj.transform.localScale /= 0.8f;
    }
}

public class Open_List_Btn : Btn_Base {
    public Creat_Panel Panel_name;
    public Text tmp;
    public Image image;
    public Sprite icon;

    // Start is called before the first frame update
    void Start() {
        image.sprite = icon;
        // Labels are fixed Chinese text per panel type. A Creat_Panel value outside these six
        // cases leaves the text as it was.
        switch (Panel_name) {
            case Creat_Panel.Head:
                tmp.text = "头盔";
                break;
            case Creat_Panel.Body:
                tmp.text = "胸甲";
                break;
            case Creat_Panel.Leg:
                tmp.text = "腿甲";
                break;
            case Creat_Panel.Foot:
                tmp.text = "鞋子";
                break;
            case Creat_Panel.Sword:
                tmp.text = "武器";
                break;
            case Creat_Panel.Arrow:
                tmp.text = "弓箭";
                break;
        }
    }

    public void open_panel() {
        // Listeners receive which panel to open as the event argument.
        SigleManger<EventManager>.instatnce.InvokEvent<Creat_Panel>("Open_Creat_panel", Panel_name);
    }
    /// <summary>
    /// Same press feedback as the other buttons: scale down by 0.8 and play the button sound, with
    /// play_Up_anim dividing by 0.8 to restore the size.
    /// </summary>
    public void play_push_anim(GameObject obj) {
        obj.transform.localScale *= 0.8f;
        SigleManger_Mono<Audio_Manager>.Instance.Play_Button("Button");
    }
    public void play_Up_anim(GameObject obj) {
        obj.transform.localScale /= 0.8f;
    }
}


public class Creat_info_UI : MonoBehaviour {
    public Image icon;
    public Text tmp;
    public void init_self(Sprite _icon, string text) {
        icon.sprite = _icon;
        // Prefixes the count with "X", so "3" is shown as "X3".
        tmp.text = "X" + text;
    }
}
