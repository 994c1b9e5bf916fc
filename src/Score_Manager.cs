/*
 * Singleton score display. It adds 10 points per second of play, takes extra points from the
 * "Add_Score" event and counts jumps on "Update_jump_Counht", rewriting its text after each
 * change.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Score_Manager : SigleManger_Mono<Score_Manager>
{

    public TextMeshProUGUI tmp;
	
	public int Cur_Score;
	public int jump;
	public float Start_Game_Time;
    private float Cur_time;
    public TextMeshProUGUI jump_count;
    public override void Awake() {
        base.Awake();
		SigleManger<EventManager>.instatnce.AddEvent<int>("Add_Score", Add_Score);
		SigleManger<EventManager>.instatnce.AddEvent("Update_jump_Counht", Update_jump_Counht);
        Cur_Score = 0;
		Start_Game_Time = Time.time;
        Update_Score();
    }
    private void OnDestroy() {
        SigleManger<EventManager>.instatnce.RemoveEvent<int>("Add_Score", Add_Score);
        SigleManger<EventManager>.instatnce.RemoveEvent("Update_jump_Counht", Update_jump_Counht);
    }

    private void Update() {
        Cur_time += Time.deltaTime;
        if(Cur_time >= 1) {
			Add_Score(10);
            // Reset to 0 rather than reduced by 1, so the part of a frame past the second is
            // dropped: 1.03 s carries nothing over.
            Cur_time = 0;
        }
    }


    public void Add_Score(int Score) {
        Cur_Score += Score;
        Update_Score();
    }

    public void Update_Score() {
        tmp.text = Cur_Score.ToString();
    }

    public void Update_jump_Counht() {
        jump++;
		jump_count.text = jump.ToString();
    }	

}
