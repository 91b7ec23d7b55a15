/*
 * Holds one level's settings as static fields: spell limits, spawn chances and timing, win
 * rewards, achievement switches with their gold, and spawn events. Being static, the values last
 * for the whole process and across scene loads. Each field keeps its last written value until
 * something writes it again, so a level that leaves a field unset inherits the previous level's
 * value. The lists are single shared instances, so code that changes one in place changes it for
 * every reader.
 */
using System.Collections.Generic;

namespace Assets.Scripts.WizzardSwipeEngine
{
    /// <summary>
    /// The settings of the level being played, published by LevelButtonInfo. A scene started
    /// without a pick, like the tutorial, reads these start values, which match LevelButtonInfo's.
    /// </summary>
    public static class LevelSettings
    {
        public static int LevelId;

        public static int MaxFreeze = 2;
        public static int MaxFireball = 1;
        /// <summary>
        /// Without an initializer these start at 0, as do LevelId and Ground; each bool below
        /// starts false and each gold amount starts at 0.
        /// </summary>
        public static int MaxPoison;
        public static int MaxLight;

        /// <summary>
        /// Starts empty, unlike the numbers around it, so a scene that reads it before anything
        /// fills it sees no chances at all.
        /// </summary>
        public static List<float> SpawningEnemiesProbabilites = new List<float>();
        public static float TimeForWin = 30;
        public static int MoneyForWin = 150;

        public static bool ActiveAchivmentNoMissSpells;
        public static bool ActiveAchivmentNoDamageOnLevel;
        public static bool ActiveAchivmentNoLose50Hp;
        public static bool ActiveAchivmentFreezeEnemyOnStack;
        public static bool ActiveAchivmentDamageEnemyOnStack;
        public static bool ActiveAchivmentPoisonEnemyOnStack;
        public static bool ActiveNoUseFreeze;
        public static bool ActiveNoUseFireball;
        public static bool ActiveNoUseLight;
        public static bool ActiveNoUsePoison;

        public static int GoldActiveAchivmentNoMissSpells;
        public static int GoldActiveAchivmentNoDamageOnLevel;
        public static int GoldActiveAchivmentNoLose50Hp;
        public static int GoldActiveAchivmentFreezeEnemyOnStack;
        public static int GoldActiveAchivmentDamageEnemyOnStack;
        public static int GoldActiveAchivmentPoisonEnemyOnStack;
        public static int GoldActiveNoUseFreeze;
        public static int GoldActiveNoUseFireball;
        public static int GoldActiveNoUseLight;
        public static int GoldActiveNoUsePoison;

        public static int MonstersMoneyPercent = 100;
        public static int MonstersHpPercent = 100;
        public static int CountForFreezeStackEnemy = 7;
        public static int CountForDamageStackEnemy = 5;
        public static int CountForPoisonStackEnemy = 3;
        public static int Ground;

        public static string StartingText = string.Empty;

        public static List<int> IndexForEventsWhitSpawn = new List<int>();
        public static List<int> CountForEventsWhitSpawn = new List<int>();
        public static List<int> GoldForEventsWhitSpawn = new List<int>();
        public static List<int> GoldForEventsWhitUpSpawnProbability = new List<int>();
        public static List<List<int>> UpSpawnProbabilityEvents = new List<List<int>>();

        public static float IntervalForSpawnEnemy = 1;
    }
}
