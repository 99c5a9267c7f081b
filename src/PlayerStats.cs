using System;
using System.Collections.Generic;

/// <summary>
/// The saved progress of one player. A new one holds a new player's values: five lives, the first level
/// (build index 8) unlocked, no tries on any of the 36 levels and no collectibles, two a level.
/// </summary>
[Serializable]
public class PlayerStats
{
    public int lives = 5;
    public int deaths;
    public int highScore;
    public int highTotalScore;
    public int maxDistance;
    public int lastPlayedLevel;
    public int lastUnlockedLevel = 8;
    public int soundOff;
    public int musicOff;
    public int sfxOff;
    public int controls;
    public int skips;
    public List<int> collectibles = new List<int>(new int[72]);
    public List<int> levelTries = new List<int>(new int[36]);
}
