/*
 * A tutorial tip that pauses the game until the player swipes in one set direction. init_Tip_info
 * sets the text, turns the arrow image to match the direction and pauses time and audio. Each
 * frame, Update pulses the arrow's alpha and checks the input system's swipe flag for that
 * direction. A matching swipe calls Hide_Self, which restores time, saves, resumes audio and the
 * current scene's music, and returns the panel to the pool.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class Tip_Panel : MonoBehaviour
{
    //Text 
    public Image slide_direct;
    public Text tmp;

    private input_type input_name;

    /// <summary>
    /// Current alpha of the arrow, moving up and down between about 0.8 and 1.
    /// </summary>
    float Alhp;

    bool color_change = false;

    private void Start()
    {
        Alhp = 1f;
    }

    private void Update()
    {
        // The pulse steps by Time.deltaTime, which is scaled by Time.timeScale, so while Show_Self
        // holds the time scale at 0 the alpha stays where it is.
        Change_color();

        // An input_name other than these four directions never hides the panel.
        switch(input_name)
        {
            case(input_type.Up):
                if(SigleManger_Mono<Inputsystem>.Instance.IsUpSwipe)
                { Hide_Self(); }
                break;
            case (input_type.Down):
                if (SigleManger_Mono<Inputsystem>.Instance.IsDownSwipe)
                { Hide_Self(); }
                break;
            case (input_type.Right):
                if (SigleManger_Mono<Inputsystem>.Instance.IsRightSwipe)
                { Hide_Self(); }
                break;
            case (input_type.Left):
                if (SigleManger_Mono<Inputsystem>.Instance.IsLeftSwipe)
                { Hide_Self(); }
                break;
        }
    }

    public void init_Tip_info(string Tip_txt, input_type _input_name)
    {
        tmp.text = Tip_txt;

        input_name = _input_name;

        Set_tip_image(_input_name);

        Show_Self();
        

    }
    //设置图像
    public void Set_tip_image(input_type _input_name)
    {
        // Down leaves the arrow unrotated; the other directions turn it about the z axis by 180,
        // 90 or -90 degrees.
        switch(_input_name)
        {
            case(input_type.Up):
                slide_direct.GetComponent<RectTransform>().rotation = Quaternion.Euler(Vector3.forward * 180);
                break;
            case(input_type.Down):
                slide_direct.GetComponent<RectTransform>().rotation = Quaternion.Euler(Vector3.zero);
                break;
            case (input_type.Right):
                slide_direct.GetComponent<RectTransform>().rotation = Quaternion.Euler(Vector3.forward * 90);
                break;
            case (input_type.Left):
                slide_direct.GetComponent<RectTransform>().rotation = Quaternion.Euler(Vector3.forward * -90);
                break;
        }
    }


    public void Change_color()
    {
        // The alpha climbs to 1, falls to 0.8 and repeats. The step can pass the limit: 0.81 minus
        // a 0.02 step gives 0.79 before the direction flips.
        if (color_change)
        {
            Alhp += Time.deltaTime;
            if(Alhp >= 1)
            {
                color_change = false;
            }
        }
        else
        {
            Alhp -= Time.deltaTime;

            if(Alhp <= 0.8)
            {
                color_change = true;
            }
        }
        slide_direct.color = new Color(1f, 1f, 1f, Alhp);
    }


    public void Hide_Self()
    {
        // Sets the time scale back to 1, undoing the 0 from Show_Self, before the panel goes back
        // to the pool.
        Time.timeScale = 1;
        SigleManger<PoolManager>.instatnce.PushObj(this.transform.name,this.gameObject);

        SigleManger_Mono<SaveManager>.Instance.Shot_Save_Data();

        SigleManger_Mono<Audio_Manager>.Instance.Audio_Playe();

        SigleManger_Mono<Audio_Manager>.Instance.playe_bgm(SigleManger<Scene_Manager>.instatnce.Cur_Scene());
    }

    public void Show_Self()
    {
        // Unity calls Update every frame whatever the time scale, so the swipe check still runs
        // while the game is paused.
        Time.timeScale = 0;

        SigleManger_Mono<Audio_Manager>.Instance.audio_ban();

        SigleManger_Mono<Audio_Manager>.Instance.Pause_Bgm();
    }
}
