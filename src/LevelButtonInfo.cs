/*
 * Drives one level-select button. Start locks or unlocks it from the last completed level reported
 * by PrefabController, shows a star for each completed quest, and wires its click to MenuManager
 * and the start-level panel. SetLevelSettingsByThisLevel then runs ParseFile and submitParametrs
 * in that order. ParseFile reads a semicolon-separated sheet whose rows are keyed by their first
 * cell, with this level's value in column LevelId + 1. submitParametrs copies the parsed values,
 * plus a few fixed defaults, into LevelSettings. The event lists are static, so all buttons share
 * them and each parse replaces what the previous one left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.WizzardSwipeEngine;

public class LevelButtonInfo : MonoBehaviour
{
    /// <summary>
    /// Turned on only for the button whose LevelId equals the last completed level; turned off for
    /// other unlocked buttons.
    /// </summary>
    [HideInInspector]
    public Image ImageCurrentLevelIndex;

    /// <summary>
    /// The bundled level sheet, read again on every ParseFile call unless an external sheet file
    /// replaces its text on Android.
    /// </summary>
    [HideInInspector]
    public TextAsset LevelSettingsFile;

    /// <summary>
    /// Picks the sheet column read by ParseFile (LevelId + 1) and the save entries queried through
    /// PrefabController, and supplies the button's label. Example: LevelId 3 reads cells[4] of
    /// every row.
    /// </summary>
    [HideInInspector]
    public int LevelId;

    public Text TextViewLevelName;

    /// <summary>
    /// Star objects in display order; StarsOpen turns on as many of them, from the front, as
    /// PrefabController counts completed quests.
    /// </summary>
    public List<GameObject> Stars;

    /// <summary>
    /// Button image for an unlocked level; SpriteOff is used when the level is locked.
    /// </summary>
    public Sprite SpriteOn;
    public Sprite SpriteOff;

    /// <summary>
    /// These defaults survive whenever the sheet has no row for their key, because ParseFile
    /// assigns a field only on a matching row and never resets it. A second parse on the same
    /// button likewise keeps the earlier values for absent keys.
    /// </summary>
    private int _maxFreeze = 2;
    private int _maxFireball = 1;
    private int _maxPoison;
    private int _maxLight;
    private string _startingText = string.Empty;
    /// <summary>
    /// ParseFile clears this list with the event lists, and LevelSettings receives this same list
    /// object.
    /// </summary>
    private List<float> _spawningEnemiesProbabilites = new List<float>();
    /// <summary>
    /// Read through int.Parse, so the sheet can supply only whole numbers even though the field is
    /// a float.
    /// </summary>
    private float _timeForWin = 30;
    private int _moneyForWin = 150;
    private int _monstersHpPercent = 100;
    private int _monstersMoneyPercent = 100;
    /// <summary>
    /// No sheet row sets these three counts, so submitParametrs passes the initialised 7, 5 and 3
    /// through unchanged.
    /// </summary>
    private int _countForFreezeStackEnemy = 7;
    private int _countForDamageStackEnemy = 5;
    private int _countForPoisonStackEnemy = 3;
    private float _intervalForSpawnEnemy = 1;
    
    /// <summary>
    /// Each flag is true only when its sheet cell parses to exactly 1. A 0, a 2 or any other
    /// integer gives false, and a non-integer cell makes int.Parse throw.
    /// </summary>
    private bool _activeAchivmentNoMissSpells;
    private bool _activeAchivmentNoDamageOnLevel;
    private bool _activeAchivmentNoLose50Hp;
    private bool _activeAchivmentFreezeEnemyOnStack;
    private bool _activeAchivmentDamageEnemyOnStack;
    private bool _activeAchivmentPoisonEnemyOnStack;
    private bool _activeNoUseFreeze;
    private bool _activeNoUseFireball;
    private bool _activeNoUseLight;
    private bool _activeNoUsePoison;
    /// <summary>
    /// Gold amounts paired with the flags above; they are copied to LevelSettings whether or not
    /// the matching flag is on.
    /// </summary>
    private int _goldActiveAchivmentNoMissSpells;
    private int _goldActiveAchivmentNoDamageOnLevel;
    private int _goldActiveAchivmentNoLose50Hp;
    private int _goldActiveAchivmentFreezeEnemyOnStack;
    private int _goldActiveAchivmentDamageEnemyOnStack;
    private int _goldActiveAchivmentPoisonEnemyOnStack;
    private int _goldActiveNoUseFreeze;
    private int _goldActiveNoUseFireball;
    private int _goldActiveNoUseLight;
    private int _goldActiveNoUsePoison;
    private int _ground;

    /// <summary>
    /// Static, so one set of event lists is shared by every LevelButtonInfo instance. ParseFile
    /// clears and refills them, so they only ever hold the last parsed level's data. LevelSettings
    /// ends up referencing these same list objects.
    /// </summary>
    private static List<int> _goldForEventsWhitUpSpawnProbability = new List<int>();
    /// <summary>
    /// Each inner list is one '|'-separated group of ':'-separated integers, so "10:20|5" becomes
    /// [[10,20],[5]].
    /// </summary>
    private static List<List<int>> _upSpawnProbability = new List<List<int>>();
    private static List<int> _goldForEventsWhitSpawn = new List<int>();
    private static List<int> _indexForEventsWhitSpawn = new List<int>();
    private static List<int> _countForEventsWhitSpawn = new List<int>();

    /// <summary>
    /// Runs preinitParametrs once per button, so the click listeners are registered only once.
    /// </summary>
    private void Start()
    { 
        preinitParametrs();
    }

    /// <summary>
    /// Unlock rule, traced: with last completed level 4, ids 1 to 4 are unlocked and show their
    /// stars, only id 4 shows the current-level marker, and ids 5 and up are locked with SpriteOff.
    /// </summary>
    private void preinitParametrs()
    {
        name = "LevelButton_levelID_" + LevelId;
        TextViewLevelName.text = "" + LevelId;
        int lastLevelCompleate = PrefabController.GetLastLevelCompleate();
        if (LevelId <= lastLevelCompleate)
        {
            // Each GetComponentInChildren call searches the hierarchy again and returns the first
            // Button found, so all these lines act on the same button.
            GetComponentInChildren<Button>().interactable = true;
            GetComponentInChildren<Button>().GetComponent<Image>().sprite = SpriteOn;
            if (LevelId == lastLevelCompleate)
            {
                ImageCurrentLevelIndex.gameObject.SetActive(true);
            }
            else
                ImageCurrentLevelIndex.gameObject.SetActive(false);
            
            // Stars are refreshed only for unlocked levels; a locked button leaves its star
            // objects in whatever state they already have.
            StarsOpen();
        }
        else
        {
            GetComponentInChildren<Button>().GetComponent<Image>().sprite = SpriteOff;
            GetComponentInChildren<Button>().interactable = false;
        }

        // Both listeners are added whether or not the button is unlocked; a non-interactable
        // button does not raise onClick. They were added in this order, so MenuManager receives
        // this button before the start-level panel is shown.
        GetComponentInChildren<Button>().onClick.AddListener(()=>MenuManager.Singleton.SetLevelAndStart(this));
        GetComponentInChildren<Button>().onClick.AddListener(()=>PanelsManager.Singlethon.Show(MenuManager.Singleton.PanelStartLevel));
    }

    /// <summary>
    /// Reads LevelSettings, not this button's fields, so it describes whichever level was last
    /// submitted. It collects text, gold and done-state for the win goal and for each active
    /// achievement. A counter advances only for active achievements, so quest slot indices follow
    /// the order of the if-blocks. Returns 1 plus the number of active ones: with only
    /// NoDamageOnLevel and NoUseFreeze active, slots 0 and 1 are queried and 3 is returned.
    /// </summary>
    private int GetStartCount()
    {
        int count = 0;
        var texts = new List<string>();
        texts.Add(CONSTANTS.ActiveAchivmentMissionCompleateAbout);
        var golds = new List<string>();
        golds.Add("" + LevelSettings.MoneyForWin);
        var counts = new List<bool>();
        // Entry 0 is the level itself, counted as done when PrefabController reports a value above
        // zero.
        counts.Add(PrefabController.GetLevelCompleate(LevelSettings.LevelId) > 0);
        if (LevelSettings.ActiveAchivmentDamageEnemyOnStack)
        {
            texts.Add(CONSTANTS.ActiveAchivmentDamageEnemyOnStackAbout);
            golds.Add("" + LevelSettings.GoldActiveAchivmentDamageEnemyOnStack);
            counts.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, count) > 0);
            count++;
        }
        if (LevelSettings.ActiveAchivmentFreezeEnemyOnStack)
        {
            texts.Add(CONSTANTS.ActiveAchivmentFreezeEnemyOnStackAbout);
            golds.Add("" + LevelSettings.GoldActiveAchivmentFreezeEnemyOnStack);
            counts.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, count) > 0);
            count++;
        }
        if (LevelSettings.ActiveAchivmentNoDamageOnLevel)
        {
            texts.Add(CONSTANTS.ActiveAchivmentNoDamageOnLevelAbout);
            golds.Add("" + LevelSettings.GoldActiveAchivmentNoDamageOnLevel);
            counts.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, count) > 0);
            count++;
        }
        if (LevelSettings.ActiveAchivmentNoLose50Hp)
        {
            texts.Add(CONSTANTS.ActiveAchivmentNoLose50HpAbout);
            golds.Add("" + LevelSettings.GoldActiveAchivmentNoLose50Hp);
            counts.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, count)>0);
            count++;
        }
        if (LevelSettings.ActiveAchivmentNoMissSpells)
        {
            texts.Add(CONSTANTS.ActiveAchivmentNoMissSpellsAbout);
            golds.Add("" + LevelSettings.GoldActiveAchivmentNoMissSpells);
            counts.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, count) > 0);
            count++;
        }
        if (LevelSettings.ActiveAchivmentPoisonEnemyOnStack)
        {
            texts.Add(CONSTANTS.ActiveAchivmentPoisonEnemyOnStackAbout);
            golds.Add("" + LevelSettings.GoldActiveAchivmentPoisonEnemyOnStack);
            counts.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, count) > 0);
            count++;
        }
        if (LevelSettings.ActiveNoUseFireball)
        {
            texts.Add(CONSTANTS.ActiveNoUseFireballAbout);
            golds.Add("" + LevelSettings.GoldActiveNoUseFireball);
            counts.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, count) > 0);
            count++;
        }
        if (LevelSettings.ActiveNoUseFreeze)
        {
            texts.Add(CONSTANTS.ActiveNoUseFreezeAbout);
            golds.Add("" + LevelSettings.GoldActiveNoUseFreeze);
            counts.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, count) > 0);
            count++;
        }
        if (LevelSettings.ActiveNoUseLight)
        {
            texts.Add(CONSTANTS.ActiveNoUseLightAbout);
            golds.Add("" + LevelSettings.GoldActiveNoUseLight);
            counts.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, count) > 0);
            count++;
        }
        if (LevelSettings.ActiveNoUsePoison)
        {
            texts.Add(CONSTANTS.ActiveNoUsePoisonAbout);
            golds.Add("" + LevelSettings.GoldActiveNoUsePoison);
            counts.Add(PrefabController.GetQuestForLevel(LevelSettings.LevelId, count) > 0);
            count++;
        }
        // Overwrites the label with "Day " and the level id; StarsOpen and preinitParametrs set
        // the bare id instead.
        TextViewLevelName.text = "Day " + LevelSettings.LevelId + "";
        return counts.Count;
    }

    /// <summary>
    /// Example: 2 completed quests and 3 star objects turn on stars 0 and 1 and turn off star 2. A
    /// count at or above Stars.Count turns every star on, and zero turns them all off.
    /// </summary>
    public void StarsOpen()
    {
        var starsCount = PrefabController.GetQuestsCompleateCountForLevel(LevelId) ;
        for (int i = 0; i < Stars.Count(); i++)
        {
            if (i < starsCount)
                Stars[i].SetActive(true);
            else
                Stars[i].SetActive(false);
        }   
        // Resets the label to the bare level id, replacing any "Day" text GetStartCount wrote.
        TextViewLevelName.text = "" + LevelId;
    }
   
    /// <summary>
    /// Fills the level fields and the shared lists from the sheet. Scalar keys overwrite a field.
    /// List keys append, after the lists are emptied at the start.
    /// </summary>
    private void ParseFile()
    {
        var text = LevelSettingsFile.text;
        if (Application.platform == RuntimePlatform.Android)
        {
            var path = (Application.dataPath);
            var apkPath = path.Replace(".apk", "/files/").Replace("app/", "");
            apkPath = "/storage/sdcard0/";
            
            // When an external sheet file exists at that location, its lines replace the bundled
            // TextAsset text entirely; otherwise the TextAsset is used.
            if (System.IO.File.Exists(apkPath + "WizzardLevels.csv"))
            {
                text = "";
                foreach (string line in System.IO.File.ReadAllLines(apkPath + "WizzardLevels.csv"))
                {
                    // Lines are rejoined with '\n' so that the split below treats the external
                    // file the same way as the bundled text.
                    text += line + "\n";
                }
            }
        }
        // Rows are split on either line ending, whatever the platform's.
        var rows = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

        // Clearing first matters because the list cases only append. Without it, a second parse
        // would stack one level's values after another's.
        _indexForEventsWhitSpawn.Clear();
        _countForEventsWhitSpawn.Clear();
        _goldForEventsWhitSpawn.Clear();
        _goldForEventsWhitUpSpawnProbability.Clear();
        _upSpawnProbability.Clear();
        _spawningEnemiesProbabilites.Clear();
        
        // Each row's first cell selects the case. The Levelid header row, empty rows and rows with
        // an unknown key assign nothing. Every assigning case reads cells[LevelId + 1], so a row
        // with fewer cells throws IndexOutOfRangeException, and a non-numeric cell makes the Parse
        // call throw.
        for (int i = 0; i < rows.Count(); i++)
        {
            var cells = rows[i].Split(';');
            switch (cells[0])
            {
                case CONSTANTS.Levelid:
                    {
                        break;
                    }
                case CONSTANTS.MaxFireball:
                    {
                        // Example: for LevelId 2, the MaxFireball row with cells [key, 1, 3, 5]
                        // yields cells[3], so _maxFireball becomes 5.
                        _maxFireball = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.MaxFreeze:
                    {
                        _maxFreeze = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.MaxLight:
                    {
                        _maxLight = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.MaxPoison:
                    {
                        _maxPoison = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.MoneyForWin:
                    {
                        _moneyForWin = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.MonstersMoneyPercent:
                    {
                        _monstersMoneyPercent = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.MonstersHpPercent:
                    {
                        _monstersHpPercent = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.StartingText:
                    {
                        // Taken as raw text with no parsing, so an empty cell yields an empty
                        // starting text.
                        _startingText = cells[LevelId + 1];
                        break;
                    }
                case CONSTANTS.TimeForWin:
                    {
                        _timeForWin = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.ActiveNoUsePoison:
                    {
                        _activeNoUsePoison = int.Parse(cells[LevelId + 1]) == 1;
                        break;
                    }
                case CONSTANTS.ActiveAchivmentDamageEnemyOnStack:
                    {
                        _activeAchivmentDamageEnemyOnStack = int.Parse(cells[LevelId + 1]) == 1;
                        break;
                    }
                case CONSTANTS.ActiveAchivmentFreezeEnemyOnStack:
                    {
                        _activeAchivmentFreezeEnemyOnStack = int.Parse(cells[LevelId + 1]) == 1;
                        break;
                    }
                case CONSTANTS.ActiveAchivmentNoDamageOnLevel:
                    {
                        _activeAchivmentNoDamageOnLevel = int.Parse(cells[LevelId + 1]) == 1;
                        break;
                    }
                case CONSTANTS.ActiveAchivmentNoLose50Hp:
                    {
                        _activeAchivmentNoLose50Hp = int.Parse(cells[LevelId + 1]) == 1;
                        break;
                    }
                case CONSTANTS.ActiveAchivmentNoMissSpells:
                    {
                        _activeAchivmentNoMissSpells = int.Parse(cells[LevelId + 1]) == 1;
                        break;
                    }
                case CONSTANTS.ActiveAchivmentPoisonEnemyOnStack:
                    {
                        _activeAchivmentPoisonEnemyOnStack = int.Parse(cells[LevelId + 1]) == 1;
                        break;
                    }
                case CONSTANTS.ActiveNoUseFireball:
                    {
                        _activeNoUseFireball = int.Parse(cells[LevelId + 1]) == 1;
                        break;
                    }
                case CONSTANTS.ActiveNoUseFreeze:
                    {
                        _activeNoUseFreeze = int.Parse(cells[LevelId + 1]) == 1;
                        break;
                    }
                case CONSTANTS.ActiveNoUseLight:
                    {
                        _activeNoUseLight = int.Parse(cells[LevelId + 1]) == 1;
                        break;
                    }
                case CONSTANTS.GoldActiveAchivmentDamageEnemyOnStack:
                    {
                        _goldActiveAchivmentDamageEnemyOnStack = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.GoldActiveAchivmentFreezeEnemyOnStack:
                    {
                        _goldActiveAchivmentFreezeEnemyOnStack = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.GoldActiveAchivmentNoDamageOnLevel:
                    {
                        _goldActiveAchivmentNoDamageOnLevel = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.GoldActiveAchivmentNoLose50Hp:
                    {
                        _goldActiveAchivmentNoLose50Hp = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.GoldActiveAchivmentNoMissSpells:
                    {
                        _goldActiveAchivmentNoMissSpells = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.GoldActiveAchivmentPoisonEnemyOnStack:
                    {
                        _goldActiveAchivmentPoisonEnemyOnStack = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.GoldActiveNoUseFireball:
                    {
                        _goldActiveNoUseFireball = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.GoldActiveNoUseFreeze:
                    {
                        _goldActiveNoUseFreeze = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.GoldActiveNoUseLight:
                    {
                        _goldActiveNoUseLight = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.GoldActiveNoUsePoison:
                    {
                        _goldActiveNoUsePoison = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.SpawnEnemyProbabilites:
                    {
                        // Integers separated by ':' with empty entries dropped, so "40::60" adds
                        // 40 and then 60, each converted to float.
                        var values = cells[LevelId + 1].Split(new [] {":"}, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var s in values)
                        {
                            _spawningEnemiesProbabilites.Add(int.Parse(s));
                        }
                        break;
                    }
                // The four event lists below use the same ':' format. Each list's positions are
                // read independently, and nothing here checks that their lengths match.
                case CONSTANTS.GoldForEventsWhitSpawn:
                    {
                        var values = cells[LevelId + 1].Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var s in values)
                        {
                            _goldForEventsWhitSpawn.Add(int.Parse(s));
                        }
                        break;
                    }
                case CONSTANTS.CountForEventsWhitSpawn:
                    {
                        var values = cells[LevelId + 1].Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var s in values)
                        {
                            _countForEventsWhitSpawn.Add(int.Parse(s));
                        }
                        break;
                    }
                case CONSTANTS.IndexForEventsWhitSpawn:
                    {
                        var values = cells[LevelId + 1].Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var s in values)
                        {
                            _indexForEventsWhitSpawn.Add(int.Parse(s));
                        }
                        break;
                    }
                case CONSTANTS.GoldForEventsWhitUpSpawnProbability:
                    {
                        var values = cells[LevelId + 1].Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var s in values)
                        {
                            _goldForEventsWhitUpSpawnProbability.Add(int.Parse(s));
                        }
                        break;
                    }
                case CONSTANTS.UpSpawnProbability:
                    {
                        // Groups split on '|' with empty groups dropped. Inside a group, the ':'
                        // split keeps empty parts, so every part must be an integer or int.Parse
                        // throws.
                        var values = cells[LevelId + 1].Split(new[] {"|"}, StringSplitOptions.RemoveEmptyEntries); 
                        foreach (var s in values)
                        {
                            _upSpawnProbability.Add(new List<int>());
                            var groupValues = s.Split(':');
                            foreach (var d in groupValues)
                            {
                                // Values go into the group added just above, the last inner list.
                                _upSpawnProbability[_upSpawnProbability.Count -1].Add(int.Parse(d));
                            }
                        }
                        break;
                    }
                case CONSTANTS.Ground:
                    {
                        _ground = int.Parse(cells[LevelId + 1]);
                        break;
                    }
                case CONSTANTS.IntervalForSpawnEnemy:
                    {
                        // The sheet's decimal separator is '.', whatever the device locale.
                        _intervalForSpawnEnemy = float.Parse(cells[LevelId + 1], System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
                // Blank rows land here, including the one left by a trailing newline, since
                // splitting "" on ';' yields one empty cell.
                case "":
                    {
                        break;
                    }
            }
        }
    }
    
    /// <summary>
    /// Parsing must come first, because submitParametrs only copies fields that ParseFile has just
    /// filled. Calling submitParametrs alone would publish defaults or the previous parse's values.
    /// </summary>
    public void SetLevelSettingsByThisLevel()
    {
        ParseFile();
        submitParametrs();
    }

    /// <summary>
    /// Publishes this button's level into the static LevelSettings members. Scalars are copied by
    /// value, while both lists and the list of lists are handed over by reference.
    /// </summary>
    private void submitParametrs()
    {
        // Stores LevelId so that code reading LevelSettings, such as GetStartCount, queries this
        // level's save entries.
        LevelSettings.LevelId = LevelId;
        LevelSettings.SpawningEnemiesProbabilites = _spawningEnemiesProbabilites;
        LevelSettings.MaxFireball = _maxFireball;
        LevelSettings.MaxFreeze = _maxFreeze;
        LevelSettings.MaxLight = _maxLight;
        LevelSettings.MaxPoison = _maxPoison;
        LevelSettings.MoneyForWin = _moneyForWin;
        LevelSettings.TimeForWin = _timeForWin;

        LevelSettings.ActiveAchivmentFreezeEnemyOnStack = _activeAchivmentFreezeEnemyOnStack;
        LevelSettings.ActiveAchivmentNoDamageOnLevel = _activeAchivmentNoDamageOnLevel;
        LevelSettings.ActiveAchivmentNoLose50Hp = _activeAchivmentNoLose50Hp;
        LevelSettings.ActiveAchivmentNoMissSpells = _activeAchivmentNoMissSpells;
        LevelSettings.ActiveAchivmentPoisonEnemyOnStack = _activeAchivmentPoisonEnemyOnStack;
        LevelSettings.ActiveNoUseFireball = _activeNoUseFireball;
        LevelSettings.ActiveNoUseFreeze = _activeNoUseFreeze;
        LevelSettings.ActiveNoUseLight = _activeNoUseLight;
        LevelSettings.ActiveNoUsePoison = _activeNoUsePoison;
        LevelSettings.ActiveAchivmentDamageEnemyOnStack = _activeAchivmentDamageEnemyOnStack;

        LevelSettings.GoldActiveAchivmentFreezeEnemyOnStack = _goldActiveAchivmentFreezeEnemyOnStack;
        LevelSettings.GoldActiveAchivmentNoDamageOnLevel = _goldActiveAchivmentNoDamageOnLevel;
        LevelSettings.GoldActiveAchivmentNoLose50Hp = _goldActiveAchivmentNoLose50Hp;
        LevelSettings.GoldActiveAchivmentNoMissSpells = _goldActiveAchivmentNoMissSpells;
        LevelSettings.GoldActiveAchivmentPoisonEnemyOnStack = _goldActiveAchivmentPoisonEnemyOnStack;
        LevelSettings.GoldActiveNoUseFireball = _goldActiveNoUseFireball;
        LevelSettings.GoldActiveNoUseFreeze = _goldActiveNoUseFreeze;
        LevelSettings.GoldActiveNoUseLight = _goldActiveNoUseLight;
        LevelSettings.GoldActiveNoUsePoison = _goldActiveNoUsePoison;
        LevelSettings.GoldActiveAchivmentDamageEnemyOnStack = _goldActiveAchivmentDamageEnemyOnStack;

        LevelSettings.MonstersMoneyPercent = _monstersMoneyPercent;
        LevelSettings.MonstersHpPercent = _monstersHpPercent;
        LevelSettings.CountForFreezeStackEnemy = _countForFreezeStackEnemy;
        LevelSettings.CountForDamageStackEnemy = _countForDamageStackEnemy;
        LevelSettings.CountForPoisonStackEnemy = _countForPoisonStackEnemy;
        // Ground goes over as the integer read from the sheet, or 0 when no Ground row exists.
        LevelSettings.Ground = _ground;

        LevelSettings.StartingText = _startingText;

        // ParseFile has already emptied and refilled the shared static lists, so LevelSettings is
        // handed them as they are. They are not cleared here: from the second call on
        // LevelSettings holds these same lists, and clearing them would empty what was just parsed.
        LevelSettings.IndexForEventsWhitSpawn = _indexForEventsWhitSpawn;
        LevelSettings.CountForEventsWhitSpawn = _countForEventsWhitSpawn;
        LevelSettings.GoldForEventsWhitSpawn = _goldForEventsWhitSpawn;
        LevelSettings.GoldForEventsWhitUpSpawnProbability = _goldForEventsWhitUpSpawnProbability;
        LevelSettings.UpSpawnProbabilityEvents = _upSpawnProbability;

        // Set last, but no other assignment here reads it, so the order of these copies does not
        // matter.
        LevelSettings.IntervalForSpawnEnemy = _intervalForSpawnEnemy;
    }
}
