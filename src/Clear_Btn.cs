/*
 * A button that starts hidden and is shown or hidden by the "Show_Clear" and "Hide_Clear" events.
 * Pressing it clears the Creat_Manager table, hides itself and raises "Hide_Creat" so the create
 * button disappears too.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Clear_Btn : MonoBehaviour
{
    private void Awake() {
        SigleManger<EventManager>.instatnce.AddEvent("Hide_Clear", Hide_Clear);
        SigleManger<EventManager>.instatnce.AddEvent("Show_Clear", Show_Clear);
        // Deactivation comes after registering, so the handlers stay subscribed while the object
        // is inactive and "Show_Clear" can reactivate it.
        gameObject.SetActive(false);
    }

    private void OnDestroy() {
        SigleManger<EventManager>.instatnce.RemoveEvent("Hide_Clear", Hide_Clear);
        SigleManger<EventManager>.instatnce.RemoveEvent("Show_Clear", Show_Clear);
    }
    public void Clear_Action() {
        SigleManger_Mono<Creat_Manager>.Instance.Clear_Table(true);
        Hide_Clear();
        SigleManger<EventManager>.instatnce.InvokEvent("Hide_Creat");
    }

    public void Hide_Clear() {
        gameObject.SetActive(false);
    }

    public void Show_Clear() {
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
