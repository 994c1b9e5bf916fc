/*
 * Handles the back and pause buttons. Leaving the creation scene first raises "Set_Aromr_Value"
 * and then "Save_Data" before switching to the main menu. The pause button spawns a pause panel
 * under its parent unless the player is already dead in the play scene.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Back_btn : MonoBehaviour {
    public Animator an;
    public void Spwn_Puase_Btn_creat() {
		if (SigleManger<Scene_Manager>.instatnce.Cur_Scene() == "CreatScene") {
			SigleManger<EventManager>.instatnce.InvokEvent("Set_Aromr_Value");
			SigleManger<EventManager>.instatnce.InvokEvent("Save_Data");
		}
		SigleManger<Scene_Manager>.instatnce.Swicth_Scene("Main_Menu");
	}
    public void Spwn_Puase_Btn_play() {
		if (SigleManger<Scene_Manager>.instatnce.Cur_Scene() == "SampleScene") {
			if (SigleManger_Mono<Player_manager>.Instance.Is_dead) {
				return;
			}

		}
		SigleManger<PoolManager>.instatnce.spwnObj("UI/Pause_Panel_Game", transform.parent);
	}

    /// <summary>
    /// Shrinks the pressed object to 80% of its scale. play_Up_anim divides by the same factor, so
    /// 1 → 0.8 → 1 only if both fire as a pair.
    /// </summary>
    public void play_push_anim(GameObject obj) {
        SigleManger<EventManager>.instatnce.InvokEvent("turn_off_Input", true);
        obj.transform.localScale *= 0.8f;
        SigleManger_Mono<Audio_Manager>.Instance.Play_Button("Button");
    }
    public void play_Up_anim(GameObject obj) {
        obj.transform.localScale /= 0.8f;
    }
}
public class Btn_Base : MonoBehaviour {

}
