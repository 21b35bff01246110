/*
 * Loads the mode table when the singleton is first used and looks up a game mode's row in it.
 */
using System;
using UnityEngine;

/// <summary>
/// The data tables: game modes (Resources/ModeTable.json).
/// </summary>
public class TableManager : Singleton<TableManager>
{
    public MODEINFO[] Modes;

    public TableManager()
    {
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("ModeTable").text, this);
    }

    public MODEINFO GetModeInfo(GAMEMODE _mode)
    {
        // Gives the first row whose MODE matches, or null when none does.
        return Array.Find(Modes, m => m.MODE == _mode);
    }
}
