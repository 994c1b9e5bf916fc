using UnityEngine;

public class Guide_Ground : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Block_Move();
    }

    //地板移动
    public void Block_Move ()
    {
        //控制重生
        if (transform.position.z < Ground_Manager.Instance.transform.position.z)
        {
            // The guide block is destroyed, not pooled, once it leaves behind the player.
            if ( Vector3.Distance (transform.position , Ground_Manager.Instance.transform.position) > Ground_Manager.Instance.Block_Length * 1.5)
            {
                Destroy(this.gameObject);
            }
        }
        transform.Translate(Vector3.back * Ground_Manager.Instance.Cur_Move_Speed * Time.deltaTime);
    }
}
