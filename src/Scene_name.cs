/*
 * Scene names held as constants, so callers load scenes without repeating string literals.
 */
using UnityEngine;
//所有场景名称储存
public class Scene_name 
{
    public const string Game_Scene = "SampleScene";
    public const string Creat_Scene = "CreatScene";
    public const string Menu_Scene = "Main_Menu";
    public const string setting_Scene = "Setting";
    public const string LoadScene = "LoadScene";
}
