/*
 * Fills the main menu's screens (menu, quests, score, inventory, story and level selection,
 * settings) with values read from PlayerPrefs and from the GameQuests, GameInventory and GameData
 * singletons. Each public ...ScreenUI method refreshes one screen on its own and keeps no state
 * between calls; it reads saved values and writes them into the inspector-assigned Text, Image,
 * Button and GameObject references. Quest, story and level rows are matched to data by child
 * position under their content objects, so those children must already exist in data order. Awake
 * publishes the component as UpdateUI.instance; the referenced singletons must be set up before
 * any screen method runs.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UpdateUI : MonoBehaviour
{
    /// <summary>
    /// Set by the first UpdateUI to wake; later ones leave it pointing at the first.
    /// </summary>
    public static UpdateUI instance;
    [Header("Menu Screen Variable")]
    public Text menuMedalText;
    public Text menuCashText;
    public Text menuStarsText;

    public GameObject menuClaimReward;
    public Text menuClaimRewardText;
    [Header("_______________________________________________________________________________________________________________________________________")]
    [Header("Score Screen Variable")]
	public Text scoreMedalText;
	public Text scoreCashText;
	public Text scoreTotalKillsText;
	public Text scoreTotalHeadShotsText;
	public Text scoreOverallAccuracyText;
	public Text scoreLongestShotDistanceText;
	public Text scoreTotalTimePlayedText;
	public Text scoreTotalMedalsText;

	[Header("_______________________________________________________________________________________________________________________________________")]
	[Header("Medal Screen Variable")]
	public GameObject questContent;
	public GameObject questRef;
	public Text questMedalText;
	public Text questCashText;
	public Text questHealthText;



    [Header("_______________________________________________________________________________________________________________________________________")]
    [Header("Inventory Screen Variable")]
    public Text invMedalText;
    public Text invCashText;
    public Text invHealthText;
    public Text invGernadeText;
    public Text invArmorText;

    public GameObject inventoryContent;
    public GameObject inventoryRef;

    /// <summary>
    /// One model per inventory item, indexed by the same inventory index that is saved under
    /// LastWeaponSelectInInventory.
    /// </summary>
    public GameObject[] gun3dmodel;

    public Image mainGunImage;
    public Text gunHeading;
    public Text gunDescription;

    public Text gunTitle;
    public Image gunPriceCashIcon;
    public Image gunPriceMedalIcon;
    public Text gunPriceValue;
    public GameObject gunBuyButton;
    public GameObject gunUseButton;
    public GameObject gunTypeInfo;

    public Text accuracy;
    public Text fireRate;
    public Text reloadTime;
    public Text magazine;

   public Image accImage;
   public Image fireImage;
   public Image reloadImage;
   public Image magaImage;


    [Header("_______________________________________________________________________________________________________________________________________")]
    [Header("Story And Level Screen Variable")]
    public GameObject storyContent;
    public GameObject storyRef;
    public Color buttonActiveColor;
    public Color buttonDeactiveColor;

    public GameObject levelContent;
    public GameObject levelRef;
    public Color32 starColor;
    public Text levelName;
    public Text levelDescription;
    public Image levelImage;
    public Button levelPlayButton;
    public GameObject missionScreen;
    public GameObject levelsScreen;

    [Header("_______________________________________________________________________________________________________________________________________")]
    [Header("Store Screen Variable")]
    public Text storeMedalText;
    public Text storeCashText;


    [Header("_______________________________________________________________________________________________________________________________________")]
    [Header("Setting Screen Variable")]
        public Button soundOn;
    public Button soundOff;
    public Button musicOn;
    public Button musicOff;
    public Button graphicHigh;
    public Button graphicLow;
    public Button autoFireOn;
    public Button autoFireOff;
    public Slider aimSensitivity;

    void Awake()
    {
          // The first instance wins: a second UpdateUI in the scene returns here without replacing
          // it.
          if (instance != null)
        {
            return;
        }
        instance = this;
    }

    void Start()
    {        
        
    }

    void Update()
    {       
    }

    #region Screens UI
    /// <summary>
    /// Shows medal, cash and star totals, then the pending quest reward text, which it refreshes
    /// once more a second later.
    /// </summary>
    public void GameMenuScreenUI()
    {
        menuMedalText.text = PlayerPrefs.GetInt(StaticKey.Medal, 0).ToString();
        menuCashText.text = PlayerPrefs.GetInt(StaticKey.Cash, 0).ToString();
        menuStarsText.text = PlayerPrefs.GetInt(StaticKey.Star, 0).ToString() + "/105 ";
        menuClaimRewardText.text = GameQuests.instance.CalculatePendingReward();
        // The coroutine is started by its method name, so renaming UpdatingPendingReward stops
        // this call from finding it. Each call starts another one-second refresh.
        StartCoroutine("UpdatingPendingReward");        
    }

    public void GameMissionScreenUI()
    {
       
    }

    public void GameLevelScreenUI()
    {
       

    }

    IEnumerator UpdatingPendingReward()
    {
        yield return new WaitForSeconds(1f);
        menuClaimRewardText.text = GameQuests.instance.CalculatePendingReward();
    }

    /// <summary>
    /// For each quest i, the i-th child of questContent must hold a "BG" object whose children
    /// include one named i (the claim button, with a "ClaimBtnText" child) and the three reward
    /// icons.
    /// </summary>
    public void GameQuestScreenUI()
    {
       
        questMedalText.text = PlayerPrefs.GetInt(StaticKey.Medal, 0).ToString();
        questCashText.text = PlayerPrefs.GetInt(StaticKey.Cash, 0).ToString();
        questHealthText.text = PlayerPrefs.GetInt(StaticKey.HealthPack, 0).ToString();

        // Per-quest flags use keys built by appending the quest index to the base key, e.g.
        // RewardClaimed + 3.
        for(int i = 0;i<GameQuests.instance.allQuestsInformation.Length;i++)
        {
            GameObject questCopy = questContent.gameObject.transform.GetChild(i).gameObject;
            // An already claimed reward hides the claim button. Otherwise its label shows the
            // progress text from GameQuests.
            if (Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.RewardClaimed + i, 0)))
            {
                questCopy.gameObject.transform.Find("BG").gameObject.transform.Find(i.ToString()).gameObject.SetActive(false);
            }
            else
            {               
                questCopy.gameObject.transform.Find("BG").gameObject.transform.Find(i.ToString()).gameObject.transform.Find("ClaimBtnText").transform.GetComponent<Text>().text = GameQuests.instance.UpdateQuestCompletedStatus(i,GameQuests.instance.getSelectedLevelInformation(i).questType);
            }
            // Runs after the branch above, so a completed quest's label becomes "Claim" and
            // replaces the progress text. The button is also made interactable, even if it was
            // hidden above.
            if (Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.QuestCompleted+i, 0)))
            {
                questCopy.gameObject.transform.Find("BG").gameObject.transform.Find(i.ToString()).gameObject.transform.GetComponent<Button>().interactable = true;
                questCopy.gameObject.transform.Find("BG").gameObject.transform.Find(i.ToString()).gameObject.transform.Find("ClaimBtnText").transform.GetComponent<Text>().text = "Claim";
            }
          
            // Icons are only switched on here, never off, so the prefab should start with all
            // three inactive.
            if (GameQuests.instance.getSelectedLevelInformation(i).rewType == Quests.rewardType.Medal)
            {
                questCopy.gameObject.transform.Find("BG").gameObject.transform.Find("MedalIcon").gameObject.SetActive(true);
            }
            if (GameQuests.instance.getSelectedLevelInformation(i).rewType == Quests.rewardType.Grenade)
            {
                questCopy.gameObject.transform.Find("BG").gameObject.transform.Find("GrenadeIcon").gameObject.SetActive(true);
            }
            if (GameQuests.instance.getSelectedLevelInformation(i).rewType == Quests.rewardType.Health)
            {
                questCopy.gameObject.transform.Find("BG").gameObject.transform.Find("HealthIcon").gameObject.SetActive(true);
            }
        }
    }

    public void GameScoreScreenUI()
    {
		scoreMedalText.text = PlayerPrefs.GetInt(StaticKey.Medal, 0).ToString();
		scoreCashText.text = PlayerPrefs.GetInt(StaticKey.Cash, 0).ToString();
		scoreTotalKillsText.text = PlayerPrefs.GetInt(StaticKey.TotalEnemyKillShot, 0).ToString();
		scoreTotalHeadShotsText.text = PlayerPrefs.GetInt(StaticKey.TotalEnemyKillHeadShot, 0).ToString();
		// The saved accuracy is a float truncated toward zero for display, e.g. 87.9 shows as 87.
		int overallAccuracy =(int)PlayerPrefs.GetFloat (StaticKey.ShotAccuracy, 0f);
		scoreOverallAccuracyText.text =  overallAccuracy.ToString();
		scoreLongestShotDistanceText.text = "" + PlayerPrefs.GetFloat(StaticKey.LongestShot, 0f);
		// Hours are counted in total, so play time of a day or more keeps its days as hours:
		// 90000 seconds shows as 25:00:00.
		TimeSpan t = TimeSpan.FromSeconds(PlayerPrefs.GetInt(StaticKey.GamePlayTime, 0));
		scoreTotalTimePlayedText.text = string.Format("{0:D2}:{1:D2}:{2:D2}",(int)t.TotalHours,t.Minutes,t.Seconds);
		scoreTotalMedalsText.text = PlayerPrefs.GetInt(StaticKey.TotalMedals,0).ToString();
    }

    /// <summary>
    /// Shows the item stored as the last inventory selection. That index must be valid for both
    /// gun3dmodel and the GameInventory list.
    /// </summary>
    public void GameInventoryScreenUI()
    {
        invMedalText.text = PlayerPrefs.GetInt(StaticKey.Medal, 0).ToString();
        invCashText.text = PlayerPrefs.GetInt(StaticKey.Cash, 0).ToString();
        invHealthText.text = PlayerPrefs.GetInt(StaticKey.HealthPack, 0).ToString();
        invGernadeText.text = PlayerPrefs.GetInt(StaticKey.Grenade, 0).ToString();
        invArmorText.text = PlayerPrefs.GetInt(StaticKey.Armor, 0).ToString();

        int GunIndexSelected = PlayerPrefs.GetInt(StaticKey.LastWeaponSelectInInventory, 0);
        // Every model is hidden first so that only the selected one stays visible.
        for (int j = 0; j < gun3dmodel.Length; j++)
        {
            gun3dmodel[j].SetActive(false);
        }
        gun3dmodel[GunIndexSelected].SetActive(true);

        // No sprite is assigned here; this only resizes the image to whatever sprite it already
        // holds.
        mainGunImage.GetComponent<Image>().SetNativeSize();
        gunHeading.text = GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).inventoryTitle;
        gunDescription.text = GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).inventoryDescription;
        gunTitle.text = GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).inventoryTitle;
        accuracy.text = "ACCURCAY       "+GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).accuracy+"%";
        fireRate.text = "FIRE RATE       " + GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).fireRate + "%";
        reloadTime.text = "Reload Time     " + GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).reloadTime + "s";
        magazine.text = "Magezine         " + GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).magazine;

        // Bars scale each stat against a fixed ceiling: accuracy and fire rate by 100, reload time
        // by 60, magazine by 10. Unity clamps fillAmount to 0..1, so a reload time of 3 fills 0.05
        // and a magazine of 30 fills the whole bar.
        accImage.fillAmount = GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).accuracy/100f;
        fireImage.fillAmount = GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).fireRate/100f;
        reloadImage.fillAmount = GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).reloadTime/60f;
        magaImage.fillAmount = GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).magazine/10f;

        // A buying type that is neither Cash nor Medal leaves both price icons as they were.
        if(GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).buyingType == InventoryGame.buyingType.Cash)
        {
            gunPriceCashIcon.gameObject.SetActive(true);
            gunPriceMedalIcon.gameObject.SetActive(false);

        }
        else if(GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).buyingType == InventoryGame.buyingType.Medal)
        {
            gunPriceCashIcon.gameObject.SetActive(false);
            gunPriceMedalIcon.gameObject.SetActive(true);
        }

        gunPriceValue.text = GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).inventoryPrice.ToString();
        // Ownership is stored per item under ItemBuyStatus followed by the item index.
        if(Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.ItemBuyStatus + GunIndexSelected.ToString(), 0)))
        {
            gunBuyButton.gameObject.SetActive(false);
            // When no primary weapon has been saved, GameInventory's default primary index is
            // compared instead; the secondary check below falls back the same way.
            if(PlayerPrefs.GetInt(StaticKey.PrimaryWeapon, GameInventory.instance.PrimaryWeaponIndex())==GunIndexSelected)
            {
                gunUseButton.gameObject.SetActive(false);
                gunTypeInfo.gameObject.SetActive(true);
                gunTypeInfo.gameObject.transform.Find("Text").transform.GetComponent<Text>().text = GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).gunType.ToString();
            }
            else if(PlayerPrefs.GetInt(StaticKey.SecondaryWeapon, GameInventory.instance.SecondaryWeaponIndex())==GunIndexSelected)
            {
                gunUseButton.gameObject.SetActive(false);
                gunTypeInfo.gameObject.SetActive(true);
                gunTypeInfo.gameObject.transform.Find("Text").transform.GetComponent<Text>().text = GameInventory.instance.getSelectedInventoryInformation(GunIndexSelected).gunType.ToString();
            }
            else
            {
                // Owned but not equipped, so it can be equipped.
                gunTypeInfo.gameObject.SetActive(false);
                gunUseButton.gameObject.SetActive(true);
            }
        }
        else
        {
            // Not owned: only the Buy button is shown.
            gunBuyButton.gameObject.SetActive(true);
            gunUseButton.gameObject.SetActive(false);
            gunTypeInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Highlights the saved story and rebuilds the lock and selection state of that story's levels
    /// before showing the selected level's details.
    /// </summary>
    public void GameStoryAndLevleScreenUI()
    {
    
        int StoryIndexSelected = PlayerPrefs.GetInt(StaticKey.LastStoryIndex, 0);
        // The last level is saved per story, under the story index followed by LastLevelIndex;
        // story 2's key is "2" + LastLevelIndex.
        int LevelIndexSelected = PlayerPrefs.GetInt(PlayerPrefs.GetInt(StaticKey.LastStoryIndex, 0).ToString() + StaticKey.LastLevelIndex, 0); 

        for (int i = 0; i < GameData.instance.allStoryInformation.Length; i++)
        {
            GameObject storyCopy = storyContent.gameObject.transform.GetChild(i).gameObject;
            // The selected story's button gets the active color in all four states, so it looks
            // the same whether it is idle, hovered, pressed or disabled. The others get the
            // inactive color.
            if (StoryIndexSelected == i)
            {
                Button btn = storyCopy.gameObject.transform.Find(i.ToString()).gameObject.GetComponent<Button>();
                ColorBlock cb = btn.colors;
                cb.normalColor = buttonActiveColor;
                cb.highlightedColor = buttonActiveColor;
                cb.pressedColor = buttonActiveColor;
                cb.disabledColor = buttonActiveColor;
                btn.colors = cb;
            }
            else
            {
                Button btn = storyCopy.gameObject.transform.Find(i.ToString()).gameObject.GetComponent<Button>();
                ColorBlock cb = btn.colors;
                cb.normalColor = buttonDeactiveColor;
                cb.highlightedColor = buttonDeactiveColor;
                cb.pressedColor = buttonDeactiveColor;
                cb.disabledColor = buttonDeactiveColor;
                btn.colors = cb;
            }
        }

        // The level list is driven by the selected story's level count; levelContent needs at
        // least that many children.
        for (int i = 0; i < GameData.instance.allStoryInformation[StoryIndexSelected].allLevelInformation.Length; i++)
        {
            GameObject levelCopy = instance.levelContent.gameObject.transform.GetChild (i).gameObject;
			// The row and its first child are renamed to the index before the Find calls below,
			// which look that child up by the index string.
			levelCopy.name = i.ToString();
			levelCopy.transform.SetParent (instance.levelContent.transform, false);
            levelCopy.gameObject.transform.GetChild(0).gameObject.name = i.ToString();
            levelCopy.gameObject.transform.Find(i.ToString()).gameObject.transform.Find("LevelTitle").gameObject.transform.GetComponent<Text>().text = GameData.instance.allStoryInformation[StoryIndexSelected].allLevelInformation[i].levelNo;
            // Level i is unlocked when i is at most the saved completed count. With a count of 2,
            // levels 0, 1 and 2 open and level 3 onward show the lock.
            if (i < PlayerPrefs.GetInt(StoryIndexSelected+StaticKey.StoryLevelCompleted, 0) + 1)
            {
                levelCopy.gameObject.transform.Find(i.ToString()).gameObject.transform.Find("LockIcon").gameObject.SetActive(false);
                
                // The selected unlocked level swaps its thumbnail for the "Selected" marker.
                if (i == LevelIndexSelected)
                {
                    levelCopy.gameObject.transform.Find(i.ToString()).gameObject.transform.Find("Selected").gameObject.SetActive(true);
                    levelCopy.gameObject.transform.Find(i.ToString()).gameObject.transform.Find("LevelImage").gameObject.SetActive(false);
                }
                else
                {
                    levelCopy.gameObject.transform.Find(i.ToString()).gameObject.transform.Find("Selected").gameObject.SetActive(false);
                    levelCopy.gameObject.transform.Find(i.ToString()).gameObject.transform.Find("LevelImage").gameObject.SetActive(true);

                }
            }
            else
            {
                // Locked levels show only the lock icon.
                levelCopy.gameObject.transform.Find(i.ToString()).gameObject.transform.Find("LockIcon").gameObject.SetActive(true);
                levelCopy.gameObject.transform.Find(i.ToString()).gameObject.transform.Find("Selected").gameObject.SetActive(false);
                levelCopy.gameObject.transform.Find(i.ToString()).gameObject.transform.Find("LevelImage").gameObject.SetActive(false);


            }

        }

        //updateing information
        levelName.text = GameData.instance.allStoryInformation[StoryIndexSelected].allLevelInformation[LevelIndexSelected].levelTitle;
        levelDescription.text = GameData.instance.allStoryInformation[StoryIndexSelected].allLevelInformation[LevelIndexSelected].levelDescription;
        // Assigning the sprite before SetNativeSize makes the image take that level's sprite
        // dimensions.
        levelImage.GetComponent<Image>().sprite = GameData.instance.allStoryInformation[StoryIndexSelected].allLevelInformation[LevelIndexSelected].levelSprite;
        levelImage.GetComponent<Image>().SetNativeSize();

        // Reads the same key as LevelIndexSelected, with GetInt returning 0 when the key is unset.
        int checkSelectionLimiteRange = PlayerPrefs.GetInt((PlayerPrefs.GetInt(StaticKey.LastStoryIndex, 0) ).ToString() + StaticKey.LastLevelIndex);
        // Play is offered only when the saved level is within the unlocked range used for the lock
        // icons above.
        if (checkSelectionLimiteRange <= PlayerPrefs.GetInt(StoryIndexSelected + StaticKey.StoryLevelCompleted, 0))
        {
            levelPlayButton.gameObject.SetActive(true);
        }
        else
        {
            levelPlayButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Marks the active side of each on/off setting at full opacity and the other side dimmed, then
    /// loads the aim sensitivity.
    /// </summary>
    public void GameSettingScreenUI()
    {

        Color32 selectedColor = new Color32(255, 255, 255, 255);
        // Alpha 100 of 255 draws the unselected option at about 39% opacity.
        Color32 dimmedColor = new Color32(255, 255, 255, 100);

        // An unset setting reads as 1, so sound, music, high graphics and auto fire all show as on
        // by default.
        if (Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.SoundOnOff, 1)))
        {
            soundOn.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = selectedColor;
            soundOff.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = dimmedColor;       
        }
        else
        {
            soundOn.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = dimmedColor;
            soundOff.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = selectedColor;       
        }

        if (Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.MusicOnOff, 1)))
        {
            musicOn.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = selectedColor;
            musicOff.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = dimmedColor;

        }
        else
        {
            musicOn.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = dimmedColor;
            musicOff.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = selectedColor;

        }

        if (Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.GraphicHighLow, 1)))
        {
            graphicHigh.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = selectedColor;
            graphicLow.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = dimmedColor;

        }
        else
        {
            graphicHigh.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = dimmedColor;
            graphicLow.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = selectedColor;

        }

        if (Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.AutoFireOnOff, 1)))
        {
            autoFireOn.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = selectedColor;
            autoFireOff.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = dimmedColor;
        }
        else
        {
            autoFireOn.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = dimmedColor;
            autoFireOff.GetComponent<Button>().gameObject.transform.GetComponent<Image>().color = selectedColor;
        }

        // Defaults to 0.5 when unset. Setting Slider.value also invokes the slider's
        // onValueChanged listeners.
        aimSensitivity.value = PlayerPrefs.GetFloat(StaticKey.AIMSensitivity,0.5f);
    }
    #endregion
}
