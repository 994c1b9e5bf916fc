/*
 * Handles a one-time click reward panel. The first click plays the animation, grants an
 * achievement and stores the flag in game_data. Later clicks, including those in later runs, only
 * show a tip.
 */
using UnityEngine;

public class dainzhang_panel : MonoBehaviour
{
    public bool Is_Click;

    public GameObject Tip_txt;
    private void Awake()
    {
        // Read in Awake from the save data, so a click from an earlier run already counts.
        Is_Click = SigleManger_Mono<SaveManager>.Instance.game_data.isClick;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void dianzhang_btn()
    {
        if (Is_Click)
        {
            Tip_txt.SetActive(true);
            return;
        }
        Is_Click = true;
        GetComponent<Animator>().SetTrigger("isclick");

        SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement("一键三连，这次一定");
        SigleManger_Mono<SaveManager>.Instance.game_data.isClick = true;
    }

    public void Close_btn()
    {
        Tip_txt.SetActive(false);
        // Returns the panel to the pool under its object name after hiding the tip.
        SigleManger<PoolManager>.instatnce.PushObj(this.name, this.gameObject);
    }

    public void play_push_anim(GameObject obj)
    {
        obj.transform.localScale *= 0.8f;
        SigleManger_Mono<Audio_Manager>.Instance.Play_Button("Button");
    }

    public void play_Up_anim(GameObject obj)
    {
        obj.transform.localScale /= 0.8f;
    }
}
