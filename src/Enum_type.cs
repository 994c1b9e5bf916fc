using UnityEngine;

//皮肤种类 名字与 Resources/Skin 下的材质相同
public enum skin_type
{
    steve,
    skin_Cai,
}

//滑动输入 跳跃就是上滑
public enum input_type
{
    Up,
    Down,
    Left,
    Right,
    jump = Up,
}

//伤害玩家的种类 Full 是掉落
public enum enemy_type
{
    normali,
    zombie,
    skeleton,
    creeper,
    endman,
    piston,
    dragon,
    Full,
}

//材料种类
public enum Material_type
{
    Wood,
    Iron,
    Gold,
    Diamond,
}

//装备部位
public enum Equip_type
{
    Head,
    Body,
    Leg,
    Foot,
    Sword,
    Bow,
}

//制造物品
public enum Creat_name
{
    Arrow,
}

//制造界面的分页 名字与面板物体相同
public enum Creat_Panel
{
    Head,
    Body,
    Leg,
    Foot,
    Sword,
    Arrow,
}

//攻击方向
public enum attack_type
{
    up,
    down,
    left,
    right,
}

//事件管理器内的事件
public interface IEvent
{
}

//存档接口
public interface ISaveManager
{
}
