/*
 * Serializable record of one score entry: player name, elapsed time as text, and points.
 */
using System;
using UnityEngine;
[Serializable]
public class Score_info
{
    public string Name;
    public string time;
    public int score;

    public Score_info()
    {

    }

    public Score_info(string name, string _time, int _score)
    {
        Name = name;
        time = _time;
        score = _score;
    }

}
