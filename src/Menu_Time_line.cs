/*
 * Drives the main menu. On the Main_Menu scene it shows each equipped armor on the idle model and
 * writes the product name and version. It turns the background 3 degrees per second around Y. Once
 * every achievement is earned, it offers a button to switch to the other skin, and the
 * "Show_Skin_btn" event refreshes that choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_Time_line : MonoBehaviour
{
    public GameObject Back_Ground;
    public Image title;
    public Text vesion_txt;
    public GameObject cai_btn,steve_btn;

    private void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent("Show_Skin_btn", Show_Skin_btn);
    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Show_Skin_btn", Show_Skin_btn);
    }
    void Start()
    {
        //主界面初始化装备显示
        if (SigleManger<Scene_Manager>.instatnce.Cur_Scene() == "Main_Menu")
        {
            foreach(Aromr_Data _Data in SigleManger_Mono<Arom_Manager>.Instance.Cur_Player_Armor)
            {
                SigleManger_Mono<player_idel>.Instance.Show_Armor(_Data);
            }
        }
        //版本号
        vesion_txt.text = Application.productName + "_" + Application.version ;

        Desicion_cur_skin();
    }
    private void Update()
    {
        Back_Ground.transform.Rotate(Vector3.up, 3 * Time.deltaTime);
    }

    /// <summary>
    /// 皮肤界面切换
    /// </summary>
    public void Desicion_cur_skin()
    {
        // Until all achievements are earned the buttons stay as set in the scene.
        if (!SigleManger_Mono<SaveManager>.Instance.acm_data.Is_Get_All_Acm ) return;
        // The visible button always switches to the skin not in use; each change method applies
        // the skin and then refreshes the buttons.
        if (SigleManger_Mono<GameManager>.Instance.cur_Skin == skin_type.steve)
        {
            cai_btn.SetActive(true);
            steve_btn.SetActive(false);
        }
        if (SigleManger_Mono<GameManager>.Instance.cur_Skin == skin_type.skin_Cai)
        {
            cai_btn.SetActive(false);
            steve_btn.SetActive(true);
        }
            
    }
    public void Show_Skin_btn()
    {
        Desicion_cur_skin();
    }

    public void change_skin_cai()
    {
        SigleManger_Mono<GameManager>.Instance.Change_Cur_Skin(skin_type.skin_Cai);
        Desicion_cur_skin();
    }
    public void change_skin_steve()
    {
        SigleManger_Mono<GameManager>.Instance.Change_Cur_Skin(skin_type.steve);
        Desicion_cur_skin();
    }
}
