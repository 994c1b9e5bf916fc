/*
 * Shows or hides its own object when the Show_Creat_table or Hide_Creat_table events fire.
 */
using UnityEngine;

public class Creat_Table_Panel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Listeners are added in Start and removed only in OnDestroy, so a Show event still
        // reaches the object after it has been hidden.
        SigleManger<EventManager>.instatnce.AddEvent("Hide_Creat_table", Hide_Creat_table);
        SigleManger<EventManager>.instatnce.AddEvent("Show_Creat_table", Show_Creat_table);
    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Hide_Creat_table", Hide_Creat_table);
        SigleManger<EventManager>.instatnce.RemoveEvent("Show_Creat_table", Show_Creat_table);
    }
    public void Hide_Creat_table()
    {
        gameObject.SetActive(false);
    }
    public void Show_Creat_table()
    {
        gameObject.SetActive(true);
    }

}
