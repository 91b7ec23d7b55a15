/*
 * Keeps the player's saved state as PlayerPrefs keys behind static get and set pairs. The state
 * covers launch counters (total and per day), score, two separate gold balances, volumes, unlock
 * flags, level and quest completion, mana and characteristic upgrade levels. Most keys join a
 * constant with a level, quest, enemy or enum value, so changing a key's format leaves saved data
 * unread. Flags mostly store 1 for set and read a -1 default when unset. Quest rewards flow from
 * SetQuestForLevel into gold, and PayForProduct spends that gold to raise a characteristic level.
 */
using UnityEngine;
using System;
using Assets.Scripts;
using Assets.Scripts.WizzardSwipeEngine;

namespace Assets.Scripts.Core.InternalControllers
{
    public static class PrefabController
    {
        /// <summary>
        /// Date pattern for GetToday and GetPreviousDay. It becomes part of the per-day launch key
        /// and of the stored first-start date, so changing it leaves existing per-day counters
        /// unread.
        /// </summary>
        const string DataFormat = "dd.MM.yyyy";
        public static int GetCountingStart()
        {
            return PlayerPrefs.GetInt(CONSTANTS.COUNTING_START, 0);
        }

        public static void AddCountingStart()
        {
            PlayerPrefs.SetInt(CONSTANTS.COUNTING_START, GetCountingStart() + 1);
            // Each launch raises both the running total and today's counter, so callers need only
            // this one call.
            AddCountingStartForToday();
        }

        public static int GetCountingStartForToday()
        {
            // Appending today's formatted date gives each calendar day its own key, so the count
            // starts again from 0 on a new day.
            return PlayerPrefs.GetInt(CONSTANTS.COUNTING_START + GetToday(), 0);
        }

        public static void AddCountingStartForToday()
        {
            PlayerPrefs.SetInt(CONSTANTS.COUNTING_START + GetToday(), GetCountingStartForToday() + 1);
        }

        public static void AddAllPoints(int points)
        {
            PlayerPrefs.SetInt(CONSTANTS.COUNTING_SCORE, GetAllPoints() + points);
        }

        public static int GetAllPoints()
        {
            return PlayerPrefs.GetInt(CONSTANTS.COUNTING_SCORE, 0);
        }

        public static bool SetFirstStartGameData()
        {
            // Writes the date only when nothing is stored yet, so the first-start date is set once
            // and true is returned only on that call.
            if (GetFirstStartGameData().Equals(string.Empty))
            {
                PlayerPrefs.SetString(CONSTANTS.DATA_FIRST, GetToday());
                return true;
            }
            return false;
        }

        public static string GetFirstStartGameData()
        {
            return PlayerPrefs.GetString(CONSTANTS.DATA_FIRST, string.Empty);
        }

        public static float GetMusicVolume()
        {
            return PlayerPrefs.GetFloat(CONSTANTS.MUSIC, 1f);
        }
        public static void SetMusicVolume(float volume = 1f)
        {
            PlayerPrefs.SetFloat(CONSTANTS.MUSIC, volume);
        }

        public static float GetNoislyVolume()
        {
            return PlayerPrefs.GetFloat(CONSTANTS.NOISLY, 1f);
        }

        public static void SetNoislyVolume(float volume = 1f)
        {
            PlayerPrefs.SetFloat(CONSTANTS.NOISLY, volume);
        }

        public static void SetShellOpen(CONSTANTS.CHARACTERISTICS characteristics)
        {
            // Concatenating the enum inserts its member name, so each characteristic gets its own
            // key ending in OPEN.
            PlayerPrefs.SetInt(characteristics + "OPEN", 1);
        }

        public static bool OpenShell(CONSTANTS.CHARACTERISTICS characteristics)
        {

            // Unset keys read -1, so a shell counts as open only after SetShellOpen has stored 1.
            if (PlayerPrefs.GetInt(characteristics + "OPEN", -1) > 0)
            {
                return true;
            }

            return false;
        }

        public static string GetToday()
        {
            return DateTime.Today.ToString(DataFormat);
        }

        public static string GetPreviousDay(int idBack = 1)
        {
            // Now and Today share a date part, so the time of day does not change the result.
            // idBack 1 gives yesterday, and a negative value gives a later date.
            return DateTime.Now.AddDays(idBack * -1).ToString(DataFormat);
        }

        public static bool GetNoAdsItem()
        {
            // The default is 1, so this returns true only after SetNoAdsItem(true) has stored -1.
            // Passing false never clears it.
            return PlayerPrefs.GetInt(CONSTANTS.NOADS, 1) == -1;
        }

        public static void SetNoAdsItem(bool noAdsRly = false)
        {
            if (noAdsRly)
            {
                PlayerPrefs.SetInt(CONSTANTS.NOADS, -1);
            }
        }

        public static void SetTutorialCompleate(bool value)
        {
            if (value)
            {
                PlayerPrefs.SetInt("TUTORIAL", 1);
            }
            else
            {
                PlayerPrefs.SetInt("TUTORIAL", -1);
            }
        }

        public static bool GetTutorialCompleate()
        {
            return PlayerPrefs.GetInt("TUTORIAL", -1) == 1;
        }

        public static void SetLevelCompleate(int level)
        {
            PlayerPrefs.SetInt(CONSTANTS.LEVEL + level, 1);
        }

        public static void ClearLevelAchivments(int level)
        {
            // Calls SetQuestForLevel with result false for quest ids 0 to 24. On a completed level
            // this writes -1 to every quest not already stored as 1. On an uncompleted level it
            // writes nothing.
            for (int i = 0; i < 25; i++)
            {
                SetQuestForLevel(level, i, false, LevelSettings.MoneyForWin);
            }
        }

        public static void SetQuestForLevel(int level, int questid, bool result, int gold)
        {
            // Quest results are recorded only for levels already marked complete, and a quest
            // stored as 1 is final, so its gold can be paid at most once.
            if (GetLevelCompleate(level) <= 0)
            {
                return;
            }

            if (GetQuestForLevel(level, questid) == 1)
            {
                return;
            }

            int questStat = -1;
            // Example: level 3 is complete, quest 2 reads -1, result is true and gold is 50. The
            // 50 goes to the bank and 1 is stored, so a repeat call returns at the check above.
            if (result)
            {
                questStat = 1;
                if (GetQuestForLevel(level, questid) <= 0)
                {
                    AddGoldToBank(gold);
                }
            }

            PlayerPrefs.SetInt(CONSTANTS.LEVEL + level + CONSTANTS.QUESTS + questid, questStat);
        }

        public static int GetQuestForLevel(int level, int questid)
        {
            return PlayerPrefs.GetInt(CONSTANTS.LEVEL + level + CONSTANTS.QUESTS + questid, -1);
        }

        /// <summary>
        /// Counts one for the level itself plus one for each quest id 0 to 24 stored above 0, so a
        /// level yields 0 to 26. MenuManager sums these as stars.
        /// </summary>
        public static int GetQuestsCompleateCountForLevel(int level)
        {
            int res = 0;


            if (GetLevelCompleate(level) > 0)
            {
                res++;
            }

            for (int i = 0; i < 25; i++)
            {
                if (GetQuestForLevel(level, i) > 0)
                {
                    res++;
                }
            }

            return res;
        }

        public static int GetLevelCompleate(int level)
        {
            return PlayerPrefs.GetInt(CONSTANTS.LEVEL + level, -1);
        }

        public static int GetLastLevelCompleate()
        {
            // Finds the first level from 1 with no progress. Example: levels 1 to 3 have progress
            // and level 4 has none, so it returns 4. If every level up to 999 has progress, the
            // loop runs out and returns 1000.
            int last = 1;
            for (last = 1; last < 1000; last++)
            {
                if (GetQuestsCompleateCountForLevel(last) <= 0)
                {
                    break;
                }
            }

            return last;
        }

        public static void AddGoldToBank(int value)
        {
            SetGold(GetGold() + value);
        }

        public static void AddGoldToMassiveBank(int value)
        {
            // This balance has its own key, and none of the spending methods here read or reduce
            // it.
            PlayerPrefs.SetInt(CONSTANTS.GOLD + CONSTANTS.MASSIVE, GetGoldFromMassiveBank() + value);
        }

        public static int GetGoldFromMassiveBank()
        {
            return PlayerPrefs.GetInt(CONSTANTS.GOLD + CONSTANTS.MASSIVE, 0);
        }

        public static int GetGoldFromBank()
        {
           return GetGold();
        }

        public static bool PayForItem(int goldItem)
        {
            // Deducts only when the balance covers the price. Example: with 100 gold, a cost of
            // 120 returns false and leaves the balance unchanged.
            if(GetGold() >= goldItem)
            {
                SetGold(GetGold() - goldItem);
                return true;
            }

            return false;
        }

        public static bool PayForProduct(int value, CONSTANTS.CHARACTERISTICS characteristic)
        {
            // The check looks at gold alone. On success the price is deducted and the
            // characteristic level rises by one in the same call.
            if (EnoughGold(value, characteristic))
            {
                SetGold(GetGoldFromBank() - value);
                UpgradeCharacteristics(characteristic);
                return true;
            }

            return false;
        }

        public static bool EnoughGold(int goldForUpgrade, CONSTANTS.CHARACTERISTICS characteristic)
        {
            return goldForUpgrade <= GetGold();
        }

        public static int GetGold()
        {
            return PlayerPrefs.GetInt(CONSTANTS.GOLD, 0);
        }

        private static void SetGold(int value)
        {
            PlayerPrefs.SetInt(CONSTANTS.GOLD, value);
        }

        public static bool EnemyInBook(int enemyId)
        {
            if (PlayerPrefs.GetInt(CONSTANTS.ENEMY_ID + enemyId, -1) > 0)
            {
                return true;
            }

            return false;
        }

        public static void AddEnemyInBook(int enemyId)
        {
            PlayerPrefs.SetInt(CONSTANTS.ENEMY_ID + enemyId, 1);
        }

        public static int GetCurrentMana()
        {
            return PlayerPrefs.GetInt(CONSTANTS.MANA, 0);
        }

        public static bool SetCurrentMana(int value)
        {
            if (value >= 0)
            {
                PlayerPrefs.SetInt(CONSTANTS.MANA, value);
                return true;
            }
            else
            {
                Debug.Log("ERROR: Try to set mana < 0");
            }

            return false;
        }

        public static void DecrementCurrentMana(int value)
        {
            // Clamps at zero instead of rejecting: with 30 mana, decrementing by 50 stores 0.
            if (GetCurrentMana() - value < 0)
            {
                SetCurrentMana(0);
            }
            else
            {
                SetCurrentMana(GetCurrentMana() - value);
            }
        }

        public static void IncrementCurrentMana(int value)
        {
            SetCurrentMana(GetCurrentMana() + value);
        }

        static private void UpgradeCharacteristics(CONSTANTS.CHARACTERISTICS characteristic)
        {
            SetCharacteristicsUpgradeLevel(characteristic, GetCharacteristicsLevel(characteristic) + 1);
        }

        static private void SetCharacteristicsUpgradeLevel(CONSTANTS.CHARACTERISTICS characteristic, int level)
        {
            PlayerPrefs.SetInt(CONSTANTS.UPGRADE + characteristic, level);
        }

        static private int GetCharacteristicsUpgradeLevel(CONSTANTS.CHARACTERISTICS characteristic)
        {
            return PlayerPrefs.GetInt(CONSTANTS.UPGRADE + characteristic, -1);
        }
        
        public static int GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS characteristics)
        {
            // An unset upgrade key reads -1 and is reported as level 0, so the first purchase
            // through UpgradeCharacteristics stores 1.
            int res = GetCharacteristicsUpgradeLevel(characteristics);
            if (res < 0)
            {
                return 0;
            }

            return res;
        }
    }
}
