/*
 * An asset type, created from the asset menu, that lists the achievement entries. Achievement_Data
 * is a class, so code holding an entry shares one object per achievement.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Achievement_Table", menuName = "scriptObject/Achievement_Table")]
public class Achievement_Table : ScriptableObject
{
    public List<Achievement_Data> acm_list;
}

[System.Serializable]
public class Achievement_Data
{
    public string acm_name;
    public string acm_conter;
    /// <summary>
    /// Compared against the Cup_type constants to decide which trophy count goes up.
    /// </summary>
    public string acm_reward;
    /// <summary>
    /// The count still needed. add_acm_Count lowers it and unlocks the entry at zero.
    /// </summary>
    public int need_Count;
    public string Icon_Id;

    public Sprite acm_Icon;
    public bool Is_get;
}

public class Acievement_TableToData : SigleManger<Acievement_TableToData>
{

}
