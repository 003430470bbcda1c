using UnityEngine;

public class Quests
{
    public enum questType { Kills, HeadShots, Medals, Stars }
    public enum rewardType { Medal, Grenade, Health }
}

[System.Serializable]
public class QuestsInformation
{
    public Quests.questType questType;
    public Quests.rewardType rewType;
    public int target;
}

/// <summary>
/// The scene's quests; a quest is complete once the player's count for its type reaches its target.
/// </summary>
public class GameQuests : MonoBehaviour
{
    public static GameQuests instance;
    public QuestsInformation[] allQuestsInformation;

    void Awake()
    {
        instance = this;
    }

    public QuestsInformation getSelectedLevelInformation(int index)
    {
        return allQuestsInformation[index];
    }

    /// <summary>
    /// Stores 1 under QuestCompleted + index once the quest is complete, and returns its progress
    /// as "count/target".
    /// </summary>
    public string UpdateQuestCompletedStatus(int index, Quests.questType type)
    {
        int count = PlayerCount(type);
        if (count >= allQuestsInformation[index].target)
        {
            PlayerPrefs.SetInt(StaticKey.QuestCompleted + index, 1);
        }
        return count + "/" + allQuestsInformation[index].target;
    }

    /// <summary>
    /// How many quests are complete and not yet claimed.
    /// </summary>
    public string CalculatePendingReward()
    {
        int pending = 0;
        for (int i = 0; i < allQuestsInformation.Length; i++)
        {
            if (PlayerCount(allQuestsInformation[i].questType) >= allQuestsInformation[i].target && PlayerPrefs.GetInt(StaticKey.RewardClaimed + i, 0) == 0)
            {
                pending++;
            }
        }
        return pending.ToString();
    }

    int PlayerCount(Quests.questType type)
    {
        if (type == Quests.questType.Kills)
        {
            return PlayerPrefs.GetInt(StaticKey.TotalEnemyKillShot, 0);
        }
        if (type == Quests.questType.HeadShots)
        {
            return PlayerPrefs.GetInt(StaticKey.TotalEnemyKillHeadShot, 0);
        }
        if (type == Quests.questType.Medals)
        {
            return PlayerPrefs.GetInt(StaticKey.TotalMedals, 0);
        }
        return PlayerPrefs.GetInt(StaticKey.Star, 0);
    }
}
