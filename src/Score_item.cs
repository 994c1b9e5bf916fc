/*
 * Shows one Score_info in a row of three Text fields, with the score converted to text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score_item : MonoBehaviour
{
    public Text time_text;
    public Text name_text;
    public Text score_text;

    public void init_score_item(Score_info info)
    {
        name_text.text = info.Name;
        time_text.text = info.time;
        score_text.text = info.score.ToString();
    }
}
