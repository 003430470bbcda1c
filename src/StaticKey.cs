/// <summary>
/// PlayerPrefs key names. Per-item keys are made by joining a key and an index, e.g.
/// RewardClaimed + 2 or 0 + StoryLevelCompleted.
/// </summary>
public static class StaticKey
{
    public const string Medal = "Medal";
    public const string Cash = "Cash";
    /// <summary>
    /// GameQuests reads this as the count for Stars quests, its fallback once Kills, HeadShots and
    /// Medals are ruled out.
    /// </summary>
    public const string Star = "Star";
    public const string HealthPack = "HealthPack";
    public const string Grenade = "Grenade";
    public const string Armor = "Armor";

    /// <summary>
    /// GameQuests reads this, TotalEnemyKillHeadShot and TotalMedals as the counts for Kills,
    /// HeadShots and Medals quests, with 0 when unset.
    /// </summary>
    public const string TotalEnemyKillShot = "TotalEnemyKillShot";
    public const string TotalEnemyKillHeadShot = "TotalEnemyKillHeadShot";
    public const string ShotAccuracy = "ShotAccuracy";
    public const string LongestShot = "LongestShot";
    public const string GamePlayTime = "GamePlayTime";
    public const string TotalMedals = "TotalMedals";

    public const string LastWeaponSelectInInventory = "LastWeaponSelectInInventory";
    public const string ItemBuyStatus = "ItemBuyStatus";
    public const string PrimaryWeapon = "PrimaryWeapon";
    public const string SecondaryWeapon = "SecondaryWeapon";

    public const string LastStoryIndex = "LastStoryIndex";
    public const string LastLevelIndex = "LastLevelIndex";
    /// <summary>
    /// The tests put the story index in front of this key and of LastLevelIndex, as in 1 +
    /// LastLevelIndex, while LastStoryIndex is used bare.
    /// </summary>
    public const string StoryLevelCompleted = "StoryLevelCompleted";

    /// <summary>
    /// GameQuests stores 1 under QuestCompleted + index once a quest reaches its target, and counts
    /// it pending while RewardClaimed + index reads 0.
    /// </summary>
    public const string RewardClaimed = "RewardClaimed";
    public const string QuestCompleted = "QuestCompleted";

    public const string SoundOnOff = "SoundOnOff";
    public const string MusicOnOff = "MusicOnOff";
    public const string GraphicHighLow = "GraphicHighLow";
    public const string AutoFireOnOff = "AutoFireOnOff";
    public const string AIMSensitivity = "AIMSensitivity";
}
