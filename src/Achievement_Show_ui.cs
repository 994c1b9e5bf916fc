/*
 * A popup shown when an achievement completes. Achievement_manager.Show_Achievement spawns it and
 * calls Init_Self, and Hide_slef returns it to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achievement_Show_ui : MonoBehaviour
{
    public Image icon;
    public Text tmp;

    public void Init_Self(Sprite acm_icon,string name)
    {
        icon.sprite = acm_icon;
        tmp.text = name;
    }

    public void Hide_slef()
    {
        SigleManger<PoolManager>.instatnce.PushObj(name,gameObject);
    }
}
