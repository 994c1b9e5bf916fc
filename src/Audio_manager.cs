/*
 * Plays sound effects, UI sounds and background music from a serialized list of named clip groups,
 * picking a random clip from a group on each play. Effects can also be triggered by name through
 * the "Player_Audio" event. Volume changes from settings are written straight to the sources and
 * saved through SaveManager. Load_Setting applies the saved volumes back to the sources.
 */
using System.Collections.Generic;
using UnityEngine;

public class Audio_Manager : SigleManger_Mono<Audio_Manager>
{
    public AudioSource SXF_auido;
    public AudioSource BGM_Auido;
    public AudioSource UI_Audio;
    
    public List<Audio_Contain> Audio_Contain;
    public float SXF_volume;
    public float BGM_volume;
    public override void Awake() {
        base.Awake();
    }
    void Start()
    {
        SigleManger<EventManager>.instatnce.AddEvent<string>("Player_Audio",Player_Audio);
        BGM_Auido.loop = true;
        playe_bgm("Main_Menu");
    }
    /// <param name="auido_name">按钮音效的名字</param>
    public void Play_Button(string auido_name)
    {
        if(Audio_Contain == null)
        {
            return ;
        }
        // If the source is disabled or inactive, the sound is skipped silently.
        if(UI_Audio.isActiveAndEnabled == false)
        {
            return;
        }
        // Every group whose name matches plays, so duplicate names produce overlapping clips.
        foreach (var item in Audio_Contain)
        {
            if(item.Audio_Name == auido_name)
            {
                
               UI_Audio.PlayOneShot(Random_Audio(item));
            }
        }
    }
    public void Player_Audio(string auido_name)
    {
        if(Audio_Contain == null)
        {
            return ;
        }
        // audio_ban disables this source, which mutes every effect played here until Audio_Playe
        // re-enables it.
        if(SXF_auido.isActiveAndEnabled == false)
        {
            return;
        }
        foreach (var item in Audio_Contain)
        {
            
            if(item.Audio_Name == auido_name)
            {
                
               SXF_auido.PlayOneShot(Random_Audio(item));
            }
        }
    }
    /// <summary>
    /// 随机音效
    /// </summary>
    public AudioClip Random_Audio(Audio_Contain auido_cont)
    {
        if( auido_cont.audio_list == null)
        {
            return null;
        }
       // Random.Range with int bounds excludes the upper bound, so a list of 3 clips gives index
       // 0, 1 or 2.
       return  auido_cont.audio_list[Random.Range(0,auido_cont.audio_list.Count)];
    }
    public void audio_ban()
    {
        SXF_auido.enabled = false;
    }
    public void Pause_Bgm()
    {
        BGM_Auido.Pause();
    }
    public void Stop_bgm()
    {
        BGM_Auido.Stop();
    }
    public void Audio_Playe()
    {
        SXF_auido.enabled = true;
    }
    public void playe_bgm(string scene)
    {
        if(Audio_Contain == null)
        {
            return;
        }
        string Bgm_name;
        // Only "SampleScene" gets the game track; any other scene name falls back to the menu
        // track, including the "Main_Menu" passed from Start.
        if(scene == "SampleScene")
        {
            Bgm_name = "game_BGM";
        }
        else
        {
            Bgm_name = "menu_BGM";
        }
        foreach (var item in Audio_Contain)
        {
            if(item.Audio_Name == Bgm_name)
            {
                // Only the first clip of the matching group is used. If no group matches, the
                // source keeps whatever clip it already had.
                BGM_Auido.clip = item.audio_list[0];
            }
        }
        BGM_Auido.Play();
    }
    #region 设置界面调节音量调用
    /// <summary>
    /// 传入一个数字 0-1  然后设置
    /// </summary>
    /// <param name="value"></param>
    public void Set_SFX_audio(float value)
    {
        SXF_auido.volume = value;
        // UI sounds share the effects volume.
        UI_Audio.volume = value;
        SXF_volume = value;
        Save_Setting();
    }
    public void Set_BGM_audio(float value)
    {
        BGM_Auido.volume = value;
        BGM_volume = value;
        Save_Setting();
    }
    public void Save_Setting()
    {
        SigleManger_Mono<SaveManager>.Instance.Save_Auido_Setting(SXF_volume,BGM_volume);
    }
    public void Load_Setting()
    {
        SXF_volume = SigleManger_Mono<SaveManager>.Instance.game_data.SXF_Volume;
        BGM_volume = SigleManger_Mono<SaveManager>.Instance.game_data.BGM_Volume;
        SXF_auido.volume = SXF_volume;
        UI_Audio.volume = SXF_volume;
        BGM_Auido.volume = BGM_volume;
    }
    #endregion
}
[System.Serializable]
public class Audio_Contain
{
    public string Audio_Name;
    public List<AudioClip> audio_list;
    //一个音效的随机音效
}
