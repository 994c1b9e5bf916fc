/*
 * Draws integers from 0 to length-1 without repeats by removing each pick from a list the caller
 * holds. When the list runs empty, it is refilled with all the values.
 */
using System.Collections.Generic;
using UnityEngine;

public class Random_unique : SigleManger<Random_unique>
{
    public int Get_random(int length,List<int> nums)
    {
        if(nums == null)
        {
            nums = new List<int>();
        }
        if(nums.Count == 0)
        {
            for (int i = 0; i < length; i++)
            {
                nums.Add(i);
            }
        }
        int random_index = UnityEngine.Random.Range(0,nums.Count);
        int cur_data = nums[random_index];
        nums.RemoveAt(random_index);
        return cur_data;
    }
}
