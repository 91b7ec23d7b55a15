/*
 * Drives the main menu. At Start it counts the launch, shows the star total and current mana, and
 * grants starting mana on the first launch. It loads scenes by build index or through
 * LoadingScreen, can wipe all saved progress, and rewards a watched ad with mana through
 * ShopController. SetLevelAndStart gathers the chosen level's quest texts, rewards and completion
 * states from LevelSettings and PrefabController, then passes them to GameManager.CompleateList to
 * fill Quests.
 */
using UnityEngine;
using Assets.Scripts.WizzardSwipeEngine;
using Assets.Scripts.Core.InternalControllers;
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{

    private static MenuManager _singleton = null;
    public static MenuManager Singleton
    {
        set
        {
            _singleton = value;
        }
        get
        {
            return _singleton;
        }
    }

    public GameObject PanelStartLevel;

    public Text TextViewStartsBank;
    public Text TextViewLevelName;
    public Text TextViewMana;

    public List<Quest> Quests;

    public bool destroyOnLoad = true;

    // Use this for initialization

    private void Awake()
    {
        if (_singleton == null)
        {
            _singleton = this;
        }
        else if (!_singleton.Equals(this))
        {
            // Removes only the duplicate component; the DontDestroyOnLoad below still targets the
            // first instance.
            Destroy(this);
        }

        // With destroyOnLoad false, the registered instance's GameObject is kept across scene
        // loads.
        if (!destroyOnLoad)
        {
            DontDestroyOnLoad(_singleton);
        }
    }

    public void LoadLevelById(int levelID = 0)
    {
        // Indices at or above the number of scenes in the build are ignored.
        if (Application.levelCount > levelID)
        {
            Application.LoadLevel(levelID);
        }
    }

    public void LoadSceneBySplash(string sceneName = "MainMenu")
    {
        // The target scene name is stored in LoadingScreen.NextLoadingScene before build index 0
        // is loaded.
        LoadingScreen.NextLoadingScene = sceneName;
        LoadLevelById(0);
    }

    public void RestartProgress()
    {
        // DeleteAll removes every PlayerPrefs key, including volumes and the tutorial flag, not
        // only level progress. The current scene is then reloaded.
        PlayerPrefs.DeleteAll();
        Application.LoadLevel(Application.loadedLevel);
    }

    private void startSetting()
    {
        // Start raises the launch count first, so on the very first launch this reads 1 and 500
        // mana is stored. Later launches leave mana alone.
        if (PrefabController.GetCountingStart() == 1)
        {
            PrefabController.SetCurrentMana(500);
        }
    }

    public void UpdateMana()
    {
        TextViewMana.text = "" + PrefabController.GetCurrentMana();
    }

    public void AdsViewing(bool viewAds = true)
    {
        if (viewAds)
        {
            ShopController.Singleton.AddMana(500);
        }
    }

    void Start()
    {
        PrefabController.AddCountingStart();
        Application.runInBackground = false;
        // Order matters: the launch count must be raised before startSetting checks it, and mana
        // is shown after startSetting may have set it.
        starsLoadingView();
        startSetting();
        UpdateMana();
    }

    void starsLoadingView()
    {
        int starsCount = 0;
        // Sums stars over levels 0 up to and including the first level with no progress. The loop
        // condition calls GetLastLevelCompleate again on each pass. Example: levels 1 and 2 are
        // complete with one quest each and level 3 has no progress. The last level is then 3, and
        // the sum is 0 + 2 + 2 + 0 = 4.
        for (int i = 0; i < PrefabController.GetLastLevelCompleate() + 1; i++)
        {
            starsCount += PrefabController.GetQuestsCompleateCountForLevel(i);
        }

        TextViewStartsBank.text = "" + starsCount;
    }

    public void SetLevelAndStart(LevelButtonInfo levelInfo)
    {
        
        levelInfo.SetLevelSettingsByThisLevel();

        // i is the next quest id, and it advances only for enabled achievements. Ids therefore
        // follow the order of the if blocks below: with only the freeze and no-light achievements
        // on, they read quest ids 0 and 1. Reordering or adding blocks changes which saved quest
        // state belongs to which achievement.
        int i = 0;
        List<string> questDescriptions = new List<string>();
        // Entry 0 of the three parallel lists is the level win itself, with MoneyForWin as its
        // reward and level completion as its state.
        questDescriptions.Add(CONSTANTS.ActiveAchivmentMissionCompleateAbout);
        List<string> gold = new List<string>();
        gold.Add("" + LevelSettings.MoneyForWin);
        List<bool> compleate = new List<bool>();
        compleate.Add(PrefabController.GetLevelCompleate(LevelSettings.LevelId) > 0);
        if (LevelSettings.ActiveAchivmentDamageEnemyOnStack)
        {
            questDescriptions.Add(CONSTANTS.ActiveAchivmentDamageEnemyOnStackAbout);
            int goldCountQuest = LevelSettings.GoldActiveAchivmentDamageEnemyOnStack;
            gold.Add("" + goldCountQuest);
            compleate.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, i) > 0);
            i++;
        }

        if (LevelSettings.ActiveAchivmentFreezeEnemyOnStack)
        {
            questDescriptions.Add(CONSTANTS.ActiveAchivmentFreezeEnemyOnStackAbout);
            int goldCountQuest = LevelSettings.GoldActiveAchivmentFreezeEnemyOnStack;
            gold.Add("" + goldCountQuest);
            compleate.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, i) > 0);
            i++;
        }

        if (LevelSettings.ActiveAchivmentNoDamageOnLevel)
        {
            questDescriptions.Add(CONSTANTS.ActiveAchivmentNoDamageOnLevelAbout);
            int goldCountQuest = LevelSettings.GoldActiveAchivmentNoDamageOnLevel;
            gold.Add("" + goldCountQuest);
            compleate.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, i) > 0);
            i++;
        }

        if (LevelSettings.ActiveAchivmentNoLose50Hp)
        {
            questDescriptions.Add(CONSTANTS.ActiveAchivmentNoLose50HpAbout);
            int goldCountQuest = LevelSettings.GoldActiveAchivmentNoLose50Hp;
            gold.Add("" + goldCountQuest);
            compleate.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, i) > 0);
            i++;
        }

        if (LevelSettings.ActiveAchivmentNoMissSpells)
        {
            questDescriptions.Add(CONSTANTS.ActiveAchivmentNoMissSpellsAbout);
            int goldCountQuest = LevelSettings.GoldActiveAchivmentNoMissSpells;
            gold.Add("" + goldCountQuest);
            compleate.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, i) > 0);
            i++;
        }

        if (LevelSettings.ActiveAchivmentPoisonEnemyOnStack)
        {
            questDescriptions.Add(CONSTANTS.ActiveAchivmentPoisonEnemyOnStackAbout);
            int goldCountQuest = LevelSettings.GoldActiveAchivmentPoisonEnemyOnStack;
            gold.Add("" + goldCountQuest);
            compleate.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, i) > 0);
            i++;
        }

        if (LevelSettings.ActiveNoUseFireball)
        {
            questDescriptions.Add(CONSTANTS.ActiveNoUseFireballAbout);
            int goldCountQuest = LevelSettings.GoldActiveNoUseFireball;
            gold.Add("" + goldCountQuest);
            compleate.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, i) > 0);
            i++;
        }

        if (LevelSettings.ActiveNoUseFreeze)
        {
            questDescriptions.Add(CONSTANTS.ActiveNoUseFreezeAbout);
            int goldCountQuest = LevelSettings.GoldActiveNoUseFreeze;
            gold.Add("" + goldCountQuest);
            compleate.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, i) > 0);
            i++;
        }

        if (LevelSettings.ActiveNoUseLight)
        {
            questDescriptions.Add(CONSTANTS.ActiveNoUseLightAbout);
            int goldCountQuest = LevelSettings.GoldActiveNoUseLight;
            gold.Add("" + goldCountQuest);
            compleate.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, i) > 0);
            i++;
        }

        if (LevelSettings.ActiveNoUsePoison)
        {
            questDescriptions.Add(CONSTANTS.ActiveNoUsePoisonAbout);
            int goldCountQuest = LevelSettings.GoldActiveNoUsePoison;
            gold.Add("" + goldCountQuest);
            compleate.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, i) > 0);
            i++;
        }

        TextViewLevelName.text = "Day " + LevelSettings.LevelId + "";

        // The count adds one for the win entry, so it matches the length of each list.
        PrepareUiForStartingLevel(i + 1, questDescriptions, gold, compleate);

    }

    public void PrepareUiForStartingLevel(int questCount, List<string> TextQuests, List<string> TextQuestsMoney, List<bool> QuestCompleate)
    {
        GameManager.CompleateList(Quests, questCount, TextQuests, TextQuestsMoney, QuestCompleate);
    }

}
