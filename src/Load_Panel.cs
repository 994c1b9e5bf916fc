using UnityEngine;

/// <summary>
/// Button handler that loads the main menu.
/// </summary>
public class Load_Panel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    public void load_game()
    {
        // Run as a coroutine on this object, so the load stops if this object is destroyed.
        StartCoroutine(SigleManger<Scene_Manager>.instatnce.Loading_game_scene("Main_Menu"));
    }
}
