using System;
using System.Collections.Generic;

/// <summary>
/// What stats.json holds: the saved PlayerStats, the latest last.
/// </summary>
[Serializable]
public class StatHolder
{
    public List<PlayerStats> playerStats = new List<PlayerStats>();
}
