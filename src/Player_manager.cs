/*
 * Singleton on the player object that links Player, Health_manager, the bow animator and the skin
 * material. A hit freezes a frame, fires the animator's "red" trigger and broadcasts "take_hurt"
 * with the hit slot and enemy type. Death pauses the game and music, plays the death sound and
 * runs Delay_Dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player_manager :SigleManger_Mono<Player_manager>
{
	[HideInInspector] public Player player;
	[HideInInspector] public Health_manager health;
	public List<GameObject> head_aromr;
	public List<GameObject> body_aromr;
	public List<GameObject> trousers_aromr;
	public List<GameObject> food_aromr;
	public List<GameObject> Sword;
	public GameObject Bow;
	[HideInInspector] public Animator Bow_anim;
	public SkinnedMeshRenderer player_skin;
	public Material steve;
	public Material Skin_cai;
    public bool Is_dead;
    public override void Awake() {
        base.Awake();
		Bow_anim = Bow.GetComponent<Animator>();
		player = GetComponent<Player>();
		health=GetComponent<Health_manager>();
        Change_skin(SigleManger_Mono<GameManager>.Instance.cur_Skin);
	}
    private void OnDestroy() {
        Is_dead = false;
    }
    public void Set_Player_Attack_lv(int lv) {
		player.Attack_Lv = lv;
	}

	public void onHurt_player(Equip_type onhurt_point,enemy_type type) {
		SigleManger_Mono<VXF_Manager>.Instance.Stop_frame();
		player.anim.SetTrigger("red");
		SigleManger<EventManager>.instatnce.InvokEvent("take_hurt", onhurt_point,type);
	}

	public void Ondead_player() {
		SigleManger_Mono<GameManager>.Instance.Pause_game();
        SigleManger_Mono<Audio_Manager>.Instance.Pause_Bgm();
        SigleManger_Mono<Audio_Manager>.Instance.Player_Audio("dead");		
		StartCoroutine(Delay_Dead());

    }

    /// <summary>
    /// Sets Is_dead first, so the play-scene pause button does nothing. After 0.8 s the current
    /// position becomes the start of Player's death arc. After 1.5 s more the game resumes and the
    /// game-over panel spawns under Score_Manager.
    /// </summary>
    public IEnumerator Delay_Dead() {
        Is_dead = true;
        player.anim.speed = 0;
        yield return new WaitForSeconds(0.8f);
		player.foot_point = player.transform.position;
		player.isdead = true;
		yield return new WaitForSeconds(1.5f);
		SigleManger_Mono<GameManager>.Instance.recover_game();
		SigleManger<PoolManager>.instatnce.spwnObj("UI/Over_Panel", SigleManger_Mono<Score_Manager>.Instance.transform);
    }

	

	public void Change_skin(skin_type skin) {
		// Loads the material from Resources at "Skin/" plus the enum value's name.
		player_skin.material = Resources.Load<Material>("Skin/" + skin.ToString());
	}
}
