/*
 * Switches the creation screen between its button menu and one child panel at a time. Start
 * registers Open_Creat_panel on the shared event manager and collects the children of
 * Creat_list_Contain. An event carrying a Creat_Panel value hides the buttons and shows the child
 * whose name matches that value. Retrun_Btn_Panel hides every child and brings the buttons back.
 */
using System.Collections.Generic;
using UnityEngine;

public class Creat_List_manager : MonoBehaviour
{
    public GameObject Creat_list_Contain;

    public GameObject Btn_Contain;

    public GameObject Return_btn;

    public List<GameObject> Creat_Panel_list;
    // Start is called before the first frame update
    void Start()
    {
        SigleManger<EventManager>.instatnce.AddEvent<Creat_Panel>("Open_Creat_panel", Open_Creat_panel);
        Creat_Panel_list = new List<GameObject>();

        // Iterating a Transform yields only its direct children, so objects nested deeper are not
        // collected.
        foreach (Transform item in Creat_list_Contain.transform)
        {
            Creat_Panel_list.Add(item.gameObject);    
        }
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<Creat_Panel>("Open_Creat_panel", Open_Creat_panel);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Open_Creat_panel(Creat_Panel panel_name)
    {
        Btn_Contain.SetActive(false);
        Return_btn.SetActive(true);

        foreach (var item in Creat_Panel_list)
        {
            if(item.name == panel_name.ToString())
            {
                item.SetActive(true);
            }
        }
    }

    public void Retrun_Btn_Panel()
    {
        foreach (var item in Creat_Panel_list)
        {
            item.SetActive(false);
        }

        Return_btn.SetActive(false);
        Btn_Contain.SetActive(true);
    }
}
