/*
 * Switches scenes. A direct switch saves game data first, then loads the scene and restarts the
 * background music named after it. The async variant skips saving and must be started as a
 * coroutine by a MonoBehaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Manager : SigleManger<Scene_Manager>
{
    public AsyncOperation asop;
    public void Swicth_Scene (string Scene_Name) 
    {
        SigleManger_Mono<SaveManager>.Instance.Save_Game_Data();
        SceneManager.LoadScene(Scene_Name);
        SigleManger_Mono<Audio_Manager>.Instance.Stop_bgm();
        SigleManger_Mono<Audio_Manager>.Instance.playe_bgm(Scene_Name);
    }

    public string Cur_Scene ()
    {
        return SceneManager.GetActiveScene().name;
    }

    public IEnumerator Loading_game_scene (string Scene_Name)
    {
        asop = SceneManager.LoadSceneAsync(Scene_Name);
        asop.allowSceneActivation = true;
        SigleManger_Mono<Audio_Manager>.Instance.Stop_bgm();
        SigleManger_Mono<Audio_Manager>.Instance.playe_bgm(Scene_Name);
        while (!asop.isDone)
        {
            yield return null;
        }
    }
}
