using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Writes the held stats to a JSON file and reads them back. OnBeforeSave lets the listeners add their
/// stats before the write; OnLoaded tells them the file has been read into statHolder.
/// </summary>
public static class SaveStat
{
    public static StatHolder statHolder = new StatHolder();
    public static event Action OnLoaded;
    public static event Action OnBeforeSave;

    public static void AddPlayerStat(PlayerStats stat)
    {
        statHolder.playerStats.Add(stat);
    }

    /// <summary>
    /// The holder is emptied after the write, so each save writes only what was added for it.
    /// </summary>
    public static void Save(string path, StatHolder holder)
    {
        OnBeforeSave?.Invoke();
        File.WriteAllText(path, JsonUtility.ToJson(holder));
        holder.playerStats.Clear();
    }

    /// <summary>
    /// An empty file gives an empty holder.
    /// </summary>
    public static void Load(string path)
    {
        string json = File.ReadAllText(path);
        statHolder = json.Length > 0 ? JsonUtility.FromJson<StatHolder>(json) : new StatHolder();
        OnLoaded?.Invoke();
    }
}
