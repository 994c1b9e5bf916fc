/*
 * Each frame tests a box for anything on the Player layer. The first hit either clears the save's
 * new-game flag for the final guide or shows a tip with a direction. Then it destroys only this
 * component, so it triggers once.
 */
using UnityEngine;

public class guide_Check_box : MonoBehaviour
{
    public string tip_text;
    public input_type direct;
    public Vector3 center;
    public Vector3 size;
    public Quaternion zero;
    public bool is_final_Guide;

    // Update is called once per frame
    void Update()
    {
        check_player();
    }
    public void check_player()
    {
        if (Physics.OverlapBox(transform.position + center, size, zero, LayerMask.GetMask("Player")).Length > 0)
        {
            if (is_final_Guide)
            {
                SigleManger_Mono<SaveManager>.Instance.game_data.Is_NewGame = false;
                Destroy(this);
            }
            else
            {
                SigleManger_Mono<GameManager>.Instance.Tip(tip_text, direct);
                Destroy(this);
            }
        }

    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(this.transform.position + center, size * 2f);
    }
}
