using UnityEngine;
//神之移动
public class Cloud_Move : MonoBehaviour
{
    public float move_speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Speed_rate runs from 0 to 1, so clouds move between one and two times move_speed.
        transform.Translate(Vector3.back* move_speed * (1 + Ground_Manager.Instance.Speed_rate) *Time.deltaTime);
        // Wraps to the far end once behind the camera: past z -830 it jumps to z 2400.
        if (transform.position.z < -830)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 2400);
        }
    }
}
