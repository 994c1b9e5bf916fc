/*
 * Shared types for the achievement and equipment code. It holds an equipment descriptor, string
 * constants for trophy kinds, and string constants for achievement names.
 */
using UnityEngine;


[System.Serializable]
public class Equip_detail
{

    public Equip_type equio_type;
    public Material_type equip_mate;
    public string equip_name;

    /// <summary>
    /// The name is material followed by slot. For example, Material_type.Iron with Equip_type.Foot
    /// gives "IronFoot". This is the same order Arom_Manager uses for Aromr_name, which lets
    /// Achievement_manager.Creat_acm compare the two by string.
    /// </summary>
    public Equip_detail(Equip_type type, Material_type mate)
    {
        equio_type = type;
        equip_mate = mate;
        equip_name = mate.ToString() + type.ToString();
    }
}
#region 奖杯种类
/// <summary>
/// complete_achievement switches on these values against Achievement_Data.acm_reward. A reward
/// string that matches none of them adds no trophy.
/// </summary>
public class Cup_type  //奖杯种类
{
    public const string 木头奖杯 = "木头奖杯";
    public const string 铁质奖杯 = "铁质奖杯";
    public const string 黄金奖杯 = "黄金奖杯";
    public const string 钻石奖杯 = "钻石奖杯";
}
#endregion

#region 成就各名称
/// <summary>
/// Each name's value is the key in the achievement table, so it must equal acm_name there exactly.
/// </summary>
public class Achievement_Name
{
    public const string 十年树木百年树人 = "十年树木百年树人";
    public const string 金属大师 = "金属大师";
    /// <summary>
    /// Several values differ from their identifiers by punctuation or spaces, such as this trailing
    /// "?". Callers must pass the constant, not text typed from the identifier.
    /// </summary>
    public const string 空格键坏了 = "空格键坏了?";
    public const string 向我开炮 = "向我开炮!";
    public const string 草船借箭 = "草船借箭";
    public const string 僵尸克星 = "僵尸克星";
    public const string 不残血不会玩是吧 = "不残血不会玩是吧";
    public const string biabiabia = "bia，bia，bia";
    public const string 菜鸡克高手 = "菜鸡克高手";
    public const string 怪物保护协会 = "怪物保护协会";
    public const string 没有那世俗的欲望 = "没有那世俗的欲望";
    public const string _1974年在东南亚打自由搏击 = "1974年在东南亚打自由搏击";
    public const string 是你吗杰洛特 = "是你吗杰洛特";
    public const string 光脚的不怕穿鞋的 = "光脚的不怕穿鞋的";
    public const string 开小差是吧 = "开小差是吧?";
    public const string 七分熟 = "七分熟";
    public const string 粥吧老哥 = "粥吧老哥";
    public const string 大剑冢 = "大 剑 冢";
    public const string 打开物品栏 = "打开物品栏";
    public const string 一键三连这次一定 = "一键三连，这次一定";
    public const string _123木头人 = "1，2，3，木头人!";
    public const string IamIronMan = "I am Iron Man";
    public const string 黄金矿工 = "黄金矿工";
    public const string 钻石恒久远 = "钻石恒久远";
    public const string 菜就多练 = "菜就多练";
    public const string 以前是以前现在时现在 = "以前是以前，现在时现在";
    public const string 二向箔 = "二向箔";
    public const string 露出鸡脚了吧 = "露出鸡脚了吧!";
    public const string 失败的MAN = "失败的MAN";
    public const string 根本停不下来 = "根本停不下来";

    public const string 大声发 = "大声发";
    public const string 原来你也玩魂斗罗 = "原来你也玩...魂斗罗";
    /// <summary>
    /// Achievement_Count grants this when game_time ends within half a second of 320 seconds.
    /// </summary>
    public const string 我在520睡觉 = "我在5:20睡觉";
    /// <summary>
    /// Achievement_manager.Start grants this when the local clock reads hour 13, minute 14 at
    /// start-up.
    /// </summary>
    public const string _1314准时启 = "13:14准时启";
    public const string 唱跳rap = "唱，跳，rap!";
    public const string 血肉苦弱机械飞升 = "血肉苦弱，机械飞升";
}
#endregion
