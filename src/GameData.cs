/*
 * Keeps the scene's stories, each an array of levels with number, title, description and sprite;
 * whichever GameData wakes last becomes the static instance.
 */
using UnityEngine;

[System.Serializable]
public class LevelInformation
{
    public string levelNo;
    public string levelTitle;
    public string levelDescription;
    public Sprite levelSprite;
}

[System.Serializable]
public class StoryInformation
{
    public LevelInformation[] allLevelInformation;
}

/// <summary>
/// The scene's stories and their levels.
/// </summary>
public class GameData : MonoBehaviour
{
    public static GameData instance;
    public StoryInformation[] allStoryInformation;

    void Awake()
    {
        instance = this;
    }
}
