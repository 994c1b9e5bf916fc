/*
 * Records a finished run in the score list: the typed name, the seconds since the game started,
 * and the current score.
 */
using TMPro;
using UnityEngine;

public class Score_Input : MonoBehaviour
{
    public TMP_InputField tmp_input;

    public string name_text;

    public void Input_txt( string txt)
    {
        name_text = txt;
    }

    public void Submit()
    {
        Debug.Log(name.Length);
        // Elapsed time is formatted to two decimals: Time.time 125.456 with a start of 20 gives
        // 105.46.
        string time = (Time.time - SigleManger_Mono<Score_Manager>.Instance.Start_Game_Time).ToString("0.00");
        int score = SigleManger_Mono<Score_Manager>.Instance.Cur_Score;

        // The entry is only appended to game_data here; this method writes no file.
        SigleManger_Mono<SaveManager>.Instance.game_data.score_info.Add(new Score_info(name_text, time, score));

        hide_self();
    }

    public void hide_self()
    {
        gameObject.SetActive(false);
        tmp_input.text = "";
    }
}
