/*
 * Serializable data-table row classes, each keyed by an integer ID. Several of them carry ABInfo
 * entries that locate assets by path, and AssetBundlePackLoader.GetPath resolves those paths,
 * adding the android folder wherever "(os)" appears.
 */
using UnityEngine;
using Beebyte.Obfuscator;

[System.Serializable]
[SkipRename]
public class MODEINFO{
    public int ID;
    public int Sorting;
    public bool QuickJoin;
    public GAMEMODE MODE;
    public ChannelType ChannelType;
    /// <summary>
    /// Each of the three icon entries holds its own path and asset name, so a mode can use
    /// different bundles for each place the icon is shown.
    /// </summary>
    public ABInfo Icon_Large;
    public ABInfo Icon_Small;
    public ABInfo Icon_RoomList;
}

[System.Serializable]
[SkipRename]
public class IQTOERINFO
{
	public int ID;
	public ABInfo StageInfo;
}

[System.Serializable]
[SkipRename]
public class QUIZDATA
{
	public int ID;
	public EQuizType Type;
	public EQuizCategory category;
	public string Question;
	public string [] Wrongs;
	public int Difficulty;
	public string Examiner;
	public ABInfo Image;
}

[System.Serializable]
[SkipRename]
public class IQTOWER_REWARD_DATA
{
	public int ID;
	public int IQ;
	public int Gold;
}

[System.Serializable]
[SkipRename]
public class QUIZ_CHANCE_DATA
{
	public int ID;
	public int Type;
	public int Target;
	public string Title;
	public string Content;
	public string IconName;
	public bool isQuestion;
}

[System.Serializable]
[SkipRename]
public class QUIZ_REWARD_DATA
{
	public int ID;
	public int Player;
	public int Difficulty;
	/// <summary>
	/// The meaning of each array position is set by whatever reads this table.
	/// </summary>
	public int [] Rewards;
}
