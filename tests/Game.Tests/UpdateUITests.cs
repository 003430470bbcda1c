/*
 * Drives each UpdateUI screen method against hand-built objects and reads back texts, fills,
 * colors and active flags. The constructor gives UpdateUI's public fields fresh objects; each test
 * adds the data components and child hierarchies a screen walks, seeds PlayerPrefs under StaticKey
 * names, calls the screen, then asserts.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpdateUITests : Scene
{
    /// <summary>
    /// Field initializers run before Scene's constructor, so this object exists before Scene sets
    /// the data folder.
    /// </summary>
    readonly UpdateUI ui = new GameObject("UpdateUI").AddComponent<UpdateUI>();

    /// <summary>Each GameObject, Text, Image, Button and Slider field gets an object of its own;
    /// a button has an Image too.</summary>
    public UpdateUITests()
    {
        // A field of any other type, such as an array or a Color, gets a named object but keeps
        // its value, so the inventory test sets gun3dmodel itself.
        foreach (FieldInfo field in typeof(UpdateUI).GetFields().Where(f => !f.IsStatic))
        {
            GameObject go = new GameObject(field.Name);
            if (field.FieldType == typeof(GameObject))
                field.SetValue(ui, go);
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(ui, go.AddComponent(field.FieldType));
            if (field.FieldType == typeof(Button))
                go.AddComponent<Image>();
        }
    }

    static GameObject Child(GameObject parent, string name, bool active = true, Type component = null)
    {
        GameObject child = new GameObject(name);
        if (component != null)
            child.AddComponent(component);
        child.transform.SetParent(parent.transform);
        child.SetActive(active);
        return child;
    }

    /// <summary>
    /// Walks the names one level at a time with Transform.Find: row, "BG", "0", "ClaimBtnText"
    /// reaches that row's claim text.
    /// </summary>
    static T Get<T>(GameObject root, params string[] path)
    {
        Transform t = root.transform;
        foreach (string name in path)
            t = t.Find(name);
        return t.GetComponent<T>();
    }

    static bool Active(GameObject root, params string[] path) { return Get<Transform>(root, path).gameObject.activeSelf; }

    /// <summary>
    /// Quests keep their given order, so quest i is stored under QuestCompleted + i and
    /// RewardClaimed + i.
    /// </summary>
    static GameQuests Quests(params QuestsInformation[] quests)
    {
        GameQuests game = new GameObject("GameQuests").AddComponent<GameQuests>();
        game.allQuestsInformation = quests;
        return game;
    }

    [Fact]
    public void MenuCountsPendingRewardsNowAndOneSecondLater()
    {
        Quests(new QuestsInformation { questType = global::Quests.questType.Kills, target = 5 },
               new QuestsInformation { questType = global::Quests.questType.Stars, target = 3 });
        PlayerPrefs.SetInt(StaticKey.Medal, 4);
        PlayerPrefs.SetInt(StaticKey.Star, 3);
        PlayerPrefs.SetInt(StaticKey.TotalEnemyKillShot, 5);
        PlayerPrefs.SetInt(StaticKey.RewardClaimed + 0, 1);

        ui.GameMenuScreenUI();
        // Quest 0 has 5 of 5 kills but is claimed, quest 1 has 3 of 3 stars unclaimed, so one
        // reward is pending; the stars text must match "3/105 " exactly, trailing space included.
        Assert.Equal(("4", "0", "3/105 ", "1"), (ui.menuMedalText.text, ui.menuCashText.text, ui.menuStarsText.text, ui.menuClaimRewardText.text));

        PlayerPrefs.SetInt(StaticKey.RewardClaimed + 1, 1);
        // One frame after the claim still shows 1; RunFrames goes on until no coroutine is left,
        // and by then the count reads 0.
        Player.Frame();
        Assert.Equal("1", ui.menuClaimRewardText.text);
        Host.RunFrames();
        Assert.Equal("0", ui.menuClaimRewardText.text);
    }

    [Fact]
    public void QuestRowsShowProgressClaimAndRewardIcon()
    {
        Quests(new QuestsInformation { questType = global::Quests.questType.Kills, target = 10, rewType = global::Quests.rewardType.Medal },
               new QuestsInformation { questType = global::Quests.questType.HeadShots, target = 2, rewType = global::Quests.rewardType.Grenade },
               new QuestsInformation { questType = global::Quests.questType.Medals, target = 1, rewType = global::Quests.rewardType.Health });
        // Each row is questContent/Row/BG with a button named by quest index holding ClaimBtnText,
        // plus three reward icons that start inactive, so only icons the screen turns on show.
        for (int i = 0; i < 3; i++)
        {
            GameObject bg = Child(Child(ui.questContent, "Row"), "BG");
            Child(Child(bg, i.ToString(), true, typeof(Button)), "ClaimBtnText", true, typeof(Text));
            Get<Button>(bg, i.ToString()).interactable = false;
            foreach (string icon in new[] { "MedalIcon", "GrenadeIcon", "HealthIcon" })
                Child(bg, icon, false);
        }
        PlayerPrefs.SetInt(StaticKey.TotalEnemyKillShot, 4);
        PlayerPrefs.SetInt(StaticKey.TotalEnemyKillHeadShot, 2);
        // TotalMedals stays unset, so row 2 is at 0 of 1; it is marked claimed and its button is
        // expected hidden.
        PlayerPrefs.SetInt(StaticKey.RewardClaimed + 2, 1);

        ui.GameQuestScreenUI();

        GameObject content = ui.questContent;
        // Rows are found by child order; 4 of 10 kills leave row 0 showing progress with its
        // button still disabled.
        Assert.Equal("4/10", Get<Text>(content.transform.GetChild(0).gameObject, "BG", "0", "ClaimBtnText").text);
        Assert.False(Get<Button>(content.transform.GetChild(0).gameObject, "BG", "0").interactable);
        // 2 head shots reach target 2, so row 1 shows Claim, is enabled and has QuestCompleted1
        // stored as 1.
        Assert.Equal("Claim", Get<Text>(content.transform.GetChild(1).gameObject, "BG", "1", "ClaimBtnText").text);
        Assert.True(Get<Button>(content.transform.GetChild(1).gameObject, "BG", "1").interactable);
        Assert.Equal(1, PlayerPrefs.GetInt(StaticKey.QuestCompleted + 1));
        Assert.False(Active(content.transform.GetChild(2).gameObject, "BG", "2"));
        string[] icons = { "MedalIcon", "GrenadeIcon", "HealthIcon" };
        for (int i = 0; i < 3; i++)
            Assert.Equal(new[] { i == 0, i == 1, i == 2 }, icons.Select(icon => Active(content.transform.GetChild(i).gameObject, "BG", icon)));
    }

    [Fact]
    public void ScoreShowsTotalsAndPlayTimePastADay()
    {
        PlayerPrefs.SetInt(StaticKey.TotalEnemyKillShot, 12);
        PlayerPrefs.SetFloat(StaticKey.ShotAccuracy, 87.9f);
        PlayerPrefs.SetFloat(StaticKey.LongestShot, 250.5f);
        // 90000 seconds is 25 hours, and the expected text keeps 25 in the hours place instead of
        // wrapping past a day.
        PlayerPrefs.SetInt(StaticKey.GamePlayTime, 90000);
        PlayerPrefs.SetInt(StaticKey.TotalMedals, 7);

        ui.GameScoreScreenUI();

        // 87.9 accuracy must show as 87, cut off rather than rounded, while 250.5 keeps its
        // decimal.
        Assert.Equal(new[] { "12", "87", "250.5", "25:00:00", "7" },
            new[] { ui.scoreTotalKillsText, ui.scoreOverallAccuracyText, ui.scoreLongestShotDistanceText, ui.scoreTotalTimePlayedText, ui.scoreTotalMedalsText }.Select(t => t.text));
    }

    [Fact]
    public void InventoryShowsTheSelectedGunAndWhatItsButtonsOffer()
    {
        GameInventory inventory = new GameObject("GameInventory").AddComponent<GameInventory>();
        // gunType stays at its default Primary for Rifle and Sniper, so Rifle at index 0 is the
        // first primary and Pistol the only secondary.
        inventory.allInventoryInformation = new[] {
            new InventoryInformation { inventoryTitle = "Rifle", accuracy = 80, magazine = 30, buyingType = InventoryGame.buyingType.Cash, inventoryPrice = 500 },
            new InventoryInformation { inventoryTitle = "Pistol", buyingType = InventoryGame.buyingType.Medal, inventoryPrice = 20, gunType = InventoryGame.gunType.Secondary },
            new InventoryInformation { inventoryTitle = "Sniper", buyingType = InventoryGame.buyingType.Cash, inventoryPrice = 900 } };
        ui.gun3dmodel = new[] { new GameObject("m0"), new GameObject("m1"), new GameObject("m2") };
        Child(ui.gunTypeInfo, "Text", true, typeof(Text));
        PlayerPrefs.SetInt(StaticKey.ItemBuyStatus + 0, 1);
        PlayerPrefs.SetInt(StaticKey.ItemBuyStatus + 2, 1);

        ui.GameInventoryScreenUI();
        // Before any selection is set here the screen shows gun 0; accuracy 80 fills 0.8, and the
        // magazine bar reads 1, the top of fillAmount's clamp.
        Assert.Equal(("Rifle", "ACCURCAY       80%", 0.8f, 1f), (ui.gunHeading.text, ui.accuracy.text, ui.accImage.fillAmount, ui.magaImage.fillAmount));
        Assert.Equal(new[] { true, false, false }, ui.gun3dmodel.Select(m => m.activeSelf));
        Assert.Equal((false, false, true, "Primary"), (ui.gunBuyButton.activeSelf, ui.gunUseButton.activeSelf, ui.gunTypeInfo.activeSelf, Get<Text>(ui.gunTypeInfo, "Text").text));

        PlayerPrefs.SetInt(StaticKey.LastWeaponSelectInInventory, 2);
        ui.GameInventoryScreenUI();
        // Sniper, owned but not the first primary, offers use only, and its Cash buying type shows
        // the cash icon.
        Assert.Equal((false, true, false), (ui.gunBuyButton.activeSelf, ui.gunUseButton.activeSelf, ui.gunTypeInfo.activeSelf));
        Assert.Equal((true, false), (ui.gunPriceCashIcon.gameObject.activeSelf, ui.gunPriceMedalIcon.gameObject.activeSelf));

        PlayerPrefs.SetInt(StaticKey.LastWeaponSelectInInventory, 1);
        ui.GameInventoryScreenUI();
        // Pistol is not owned, so buy shows with the medal icon and price 20.
        Assert.Equal((true, false, false), (ui.gunBuyButton.activeSelf, ui.gunUseButton.activeSelf, ui.gunTypeInfo.activeSelf));
        Assert.Equal((false, true, "20"), (ui.gunPriceCashIcon.gameObject.activeSelf, ui.gunPriceMedalIcon.gameObject.activeSelf, ui.gunPriceValue.text));
    }

    [Fact]
    public void StoryAndLevelsShowOpenSelectedAndLockedLevels()
    {
        GameData data = new GameObject("GameData").AddComponent<GameData>();
        Sprite[] sprites = Enumerable.Range(0, 3).Select(n => Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero, 100f)).ToArray();
        data.allStoryInformation = new[] { new StoryInformation(), new StoryInformation {
            allLevelInformation = Enumerable.Range(0, 3).Select(n => new LevelInformation { levelNo = "L" + n, levelTitle = "Level " + n, levelSprite = sprites[n] }).ToArray() } };
        for (int i = 0; i < 2; i++)
            Child(Child(ui.storyContent, "Story"), i.ToString(), true, typeof(Button));
        for (int i = 0; i < 3; i++)
        {
            // Slots are created as Slot/Level, but the assertions reach them as "2"/"2", so the
            // screen is expected to rename each to its level index.
            GameObject slot = Child(Child(ui.levelContent, "Slot"), "Level");
            Child(slot, "LevelTitle", true, typeof(Text));
            foreach (string part in new[] { "LockIcon", "Selected", "LevelImage" })
                Child(slot, part);
        }
        ui.buttonActiveColor = new Color(1, 0, 0, 1);
        PlayerPrefs.SetInt(StaticKey.LastStoryIndex, 1);
        // Story 1 is the last chosen, with 1 stored as completed and level 1 as last selected.
        PlayerPrefs.SetInt(1 + StaticKey.StoryLevelCompleted, 1);
        PlayerPrefs.SetInt(1 + StaticKey.LastLevelIndex, 1);

        ui.GameStoryAndLevleScreenUI();

        Assert.Equal(ui.buttonActiveColor, Get<Button>(ui.storyContent.transform.GetChild(1).gameObject, "1").colors.pressedColor);
        Assert.Equal(ui.buttonDeactiveColor, Get<Button>(ui.storyContent.transform.GetChild(0).gameObject, "0").colors.normalColor);
        Assert.Equal("L2", Get<Text>(ui.levelContent, "2", "2", "LevelTitle").text);
        string[] parts = { "LockIcon", "Selected", "LevelImage" };
        // Level 0 shows its image, level 1 shows Selected instead, level 2 is locked; choosing
        // level 2 below must hide the play button.
        Assert.Equal(new[] { false, false, true }, parts.Select(p => Active(ui.levelContent, "0", "0", p)));
        Assert.Equal(new[] { false, true, false }, parts.Select(p => Active(ui.levelContent, "1", "1", p)));
        Assert.Equal(new[] { true, false }, new[] { "LockIcon", "LevelImage" }.Select(p => Active(ui.levelContent, "2", "2", p)));
        Assert.Equal(("Level 1", sprites[1]), (ui.levelName.text, ui.levelImage.sprite));
        Assert.True(ui.levelPlayButton.gameObject.activeSelf);

        PlayerPrefs.SetInt(1 + StaticKey.LastLevelIndex, 2);
        ui.GameStoryAndLevleScreenUI();
        Assert.False(ui.levelPlayButton.gameObject.activeSelf);
    }

    [Fact]
    public void SettingsDimTheOptionNotChosenAndDefaultTheSensitivity()
    {
        // Sound is stored off and music left unset; the button for the state not in force is
        // dimmed to alpha 100 of 255, and the unset sensitivity must read 0.5.
        PlayerPrefs.SetInt(StaticKey.SoundOnOff, 0);

        ui.GameSettingScreenUI();

        Color chosen = new Color32(255, 255, 255, 255), dimmed = new Color32(255, 255, 255, 100);
        Assert.Equal(new[] { dimmed, chosen, chosen, dimmed },
            new[] { ui.soundOn, ui.soundOff, ui.musicOn, ui.musicOff }.Select(b => b.GetComponent<Image>().color));
        Assert.Equal(0.5f, ui.aimSensitivity.value);
    }
}
