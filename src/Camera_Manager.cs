/*
 * Keeps the camera loosely following the player's x position, within two units either side of its
 * starting x. It also swaps the skybox and cloud visibility between the normal and end areas.
 */
using UnityEngine;

public class Camera_Manager : SigleManger_Mono<Camera_Manager>
{
    private Animator an;
    public float left_limit;
    public float Right_limit;
    public GameObject cloud_Contain;
    public Material normli_sky;
    public Material endarea_sky;

    void Start()
    {
        an = this.GetComponent<Animator>();
        left_limit = this.transform.position.x - 2;
        Right_limit = this.transform.position.x + 2;
    }

    void Update()
    {
        // The Lerp starts at the player's x and moves 30% toward the camera's x. Example: player
        // at 10 and camera at 0 gives 7, which is then clamped to the starting x ±2.
        float x = Mathf.Clamp(Mathf.Lerp(Player_manager.Instance.player.transform.position.x,this.transform.position.x,0.3f),left_limit,Right_limit);
        transform.position = new Vector3(x,this.transform.position.y,this.transform.position.z);
    }
    #region 相机过场
    public void Snake_Camera()
    {
        an.SetTrigger("Snake");
    }
    #endregion

    public void Sky_Change_to_norm()
    {
        RenderSettings.skybox = normli_sky;
        cloud_Contain.SetActive(true);
    }
        public void Sky_Change_to_end()
    {
        RenderSettings.skybox = endarea_sky;
        cloud_Contain.SetActive(false);
    }
}
