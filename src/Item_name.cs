/*
 * Holds resource paths of four item prefabs as string constants.
 */
using UnityEngine;

public class Item_name 
{
    public const string wood = "Prefab/Item/Item_wood";
    public const string iron = "Prefab/Item/Item_Iron";
    public const string gold = "Prefab/Item/Item_gold";
    public const string diamond = "Prefab/Item/Item_diamond";
    
}
