/*
 * Shows or hides its own object when the Show_View_Panel or Hide_View_Panel events fire.
 */
using UnityEngine;

public class Creat_View_Panel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Listeners are added in Start and removed only in OnDestroy, so a Show event still
        // reaches the object after it has been hidden.
        SigleManger<EventManager>.instatnce.AddEvent("Hide_View_Panel", Hide_View_Panel);
        SigleManger<EventManager>.instatnce.AddEvent("Show_View_Panel", Show_View_Panel);
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Hide_View_Panel", Hide_View_Panel);
        SigleManger<EventManager>.instatnce.RemoveEvent("Show_View_Panel", Show_View_Panel);
    }

    public void Hide_View_Panel()
    {
        gameObject.SetActive(false);
    }

    public void Show_View_Panel()
    {
        gameObject.SetActive(true);
    }
}
