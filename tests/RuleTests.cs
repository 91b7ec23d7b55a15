using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts.Core.InternalControllers;
using Assets.Scripts.WizzardSwipeEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The Level scene as the loading screen opens it, with every enemy already in the book.</summary>
    static class RuleLevel
    {
        public static EnemySpawner Start()
        {
            Game.Start();
            // Every index from -1 to 3 goes in the book before the Level scene loads.
            for (int i = -1; i < 4; i++)
            {
                PrefabController.AddEnemyInBook(i);
            }
            LoadingScreen.NextLoadingScene = "Level";
            // One second of waiting lets the loading screen switch to the Level scene.
            Game.Do("wait 1");
            Assert.Equal("Level", Application.loadedLevelName);
            return EnemySpawner.Singleton;
        }

        public static Enemy Spawn(int index)
        {
            var go = UnityEngine.Object.Instantiate(EnemySpawner.Singleton.SpawningEnemies[index].EnemyPrefab);
            go.transform.position = new Vector3(0, 4.5f, 0);
            // A short wait lets the new enemy run its start-up code before it is used.
            Game.Do("wait 0.02");
            return go.GetComponent<Enemy>();
        }

        public static string[] Enemies()
        {
            return UnityEngine.Object.FindObjectsOfType<Enemy>().Select(e => e.name).ToArray();
        }

        public static float[] Weights(EnemySpawner spawner)
        {
            // Rounded to three places so renormalised float weights compare exactly.
            return spawner.SpawningEnemies.Select(e => (float)Math.Round(e.ProbabilityWeight, 3)).ToArray();
        }

        public static void SetWeights(EnemySpawner spawner, params float[] weights)
        {
            for (int i = 0; i < weights.Length; i++)
            {
                // Only the first weights.Length entries are set; the rest keep their values.
                spawner.SpawningEnemies[i].ProbabilityWeight = weights[i];
            }
        }
    }

    public class PrefabControllerTests
    {
        [Fact]
        public void QuestIsRecordedOnlyAfterTheLevelIsComplete()
        {
            Game.Start();
            PrefabController.SetQuestForLevel(2, 0, true, 50);
            // A quest on a level that is not yet complete is neither recorded nor paid.
            Assert.Equal(-1, PrefabController.GetQuestForLevel(2, 0));
            Assert.Equal(0, PrefabController.GetGold());

            PrefabController.SetLevelCompleate(2);
            PrefabController.SetQuestForLevel(2, 0, true, 50);
            Assert.Equal(1, PrefabController.GetQuestForLevel(2, 0));
            Assert.Equal(50, PrefabController.GetGold());
        }

        [Fact]
        public void DoneQuestIsPaidOnceAndStaysDone()
        {
            Game.Start();
            PrefabController.SetLevelCompleate(3);
            PrefabController.SetQuestForLevel(3, 1, true, 40);
            // Repeating the quest pays nothing more, and false does not undo it.
            PrefabController.SetQuestForLevel(3, 1, true, 40);
            PrefabController.SetQuestForLevel(3, 1, false, 40);
            // Clearing leaves the done quest at 1 and the never-set quest at -1.
            PrefabController.ClearLevelAchivments(3);

            Assert.Equal(1, PrefabController.GetQuestForLevel(3, 1));
            Assert.Equal(-1, PrefabController.GetQuestForLevel(3, 0));
            Assert.Equal(40, PrefabController.GetGold());
        }

        [Fact]
        public void StarsCountTheLevelAndEachDoneQuest()
        {
            Game.Start();
            Assert.Equal(0, PrefabController.GetQuestsCompleateCountForLevel(4));
            PrefabController.SetLevelCompleate(4);
            Assert.Equal(1, PrefabController.GetQuestsCompleateCountForLevel(4));

            PrefabController.SetQuestForLevel(4, 0, true, 0);
            PrefabController.SetQuestForLevel(4, 5, false, 0);
            PrefabController.SetQuestForLevel(4, 24, true, 0);
            // One star for the level plus quests 0 and 24 makes 3; quest 5, set false, adds none.
            Assert.Equal(3, PrefabController.GetQuestsCompleateCountForLevel(4));
            Assert.Equal(0, PrefabController.GetQuestsCompleateCountForLevel(5));
        }

        [Fact]
        public void LastLevelIsTheFirstWithoutStarsAndStopsAtAGap()
        {
            Game.Start();
            // With nothing complete this is 1; with 1, 2 and 4 complete it stops at the gap, 3.
            Assert.Equal(1, PrefabController.GetLastLevelCompleate());

            PrefabController.SetLevelCompleate(1);
            PrefabController.SetLevelCompleate(2);
            PrefabController.SetLevelCompleate(4);
            Assert.Equal(3, PrefabController.GetLastLevelCompleate());
        }

        [Fact]
        public void ManaNeverGoesBelowZero()
        {
            Game.Start();
            PrefabController.SetCurrentMana(30);
            // A negative value is refused with false and leaves mana unchanged.
            Assert.False(PrefabController.SetCurrentMana(-1));
            Assert.Equal(30, PrefabController.GetCurrentMana());

            PrefabController.DecrementCurrentMana(30);
            Assert.Equal(0, PrefabController.GetCurrentMana());
            PrefabController.SetCurrentMana(30);
            // Decrementing clamps at zero: 30 - 50 gives 0.
            PrefabController.DecrementCurrentMana(50);
            Assert.Equal(0, PrefabController.GetCurrentMana());
        }

        [Fact]
        public void PayForItemNeverOverdrawsGold()
        {
            Game.Start();
            PrefabController.AddGoldToBank(100);
            Assert.False(PrefabController.PayForItem(101));
            Assert.Equal(100, PrefabController.GetGold());
            // Paying the exact balance is allowed and leaves 0.
            Assert.True(PrefabController.PayForItem(100));
            Assert.Equal(0, PrefabController.GetGold());
        }

        [Fact]
        public void PayForProductRaisesTheLevelOnlyWhenPaid()
        {
            Game.Start();
            PrefabController.AddGoldToBank(50);
            // A failed payment neither charges nor raises the level, and a paid one raises only
            // its own characteristic.
            Assert.False(PrefabController.PayForProduct(60, CONSTANTS.CHARACTERISTICS.FREEZE));
            Assert.Equal(0, PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.FREEZE));
            Assert.Equal(50, PrefabController.GetGold());

            Assert.True(PrefabController.PayForProduct(50, CONSTANTS.CHARACTERISTICS.FREEZE));
            Assert.Equal(1, PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.FREEZE));
            Assert.Equal(0, PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.POISON));
            Assert.Equal(0, PrefabController.GetGold());
        }
    }

    public class ShopPriceTests
    {
        [Theory]
        [InlineData(CONSTANTS.CHARACTERISTICS.HEALTH, 70, 320, 100000)]
        [InlineData(CONSTANTS.CHARACTERISTICS.LIGHT, 130, 280, 1000000)]
        public void PriceComesFromTheListsAtTheCurrentLevel(CONSTANTS.CHARACTERISTICS characteristic, int level1, int level2, int pastEnd)
        {
            Game.Start();
            Game.Do("wait 1");
            var shop = ShopController.Singleton;
            var prices = new List<int>();
            for (int level = 1; level <= 3; level++)
            {
                // Paying 0 raises the level by one each time, so prices are read at levels 1, 2
                // and 3; the third reading lies past the end of the list.
                Assert.True(PrefabController.PayForProduct(0, characteristic));
                prices.Add(shop.GetGoldForUpgrade(characteristic));
            }
            Assert.Equal(new[] { level1, level2, pastEnd }, prices);
        }
    }

    public class LevelSheetTests
    {
        static LevelButtonInfo Button(int levelId, string sheet)
        {
            Game.Start();
            // The component is disabled; only the explicit calls read the sheet.
            var info = new GameObject("SheetButton").AddComponent<LevelButtonInfo>();
            info.enabled = false;
            info.LevelId = levelId;
            info.LevelSettingsFile = new TextAsset(sheet);
            return info;
        }

        [Fact]
        public void ReadsThisLevelsColumnAndSkipsUnknownRows()
        {
            // Column 0 holds the row name, so level 1 reads the third field, which is 3 for
            // MaxFreeze; the unknown row and blank line are skipped, and MaxFireball keeps 1.
            Button(1, "LevelID;0;1;2\nMaxFreeze;7;3;9\nBogus;x;y;z\n\nStartingText;a;Day two;c\nMoneyForWin;1;250;3")
                .SetLevelSettingsByThisLevel();

            Assert.Equal(1, LevelSettings.LevelId);
            Assert.Equal(3, LevelSettings.MaxFreeze);
            Assert.Equal("Day two", LevelSettings.StartingText);
            Assert.Equal(250, LevelSettings.MoneyForWin);
            Assert.Equal(1, LevelSettings.MaxFireball);
        }

        [Fact]
        public void ListsDropEmptyEntriesAndUpSpawnEventsSplitIntoGroups()
        {
            // Empty entries are dropped, so ":60::40:" gives 60 and 40, and "0:10|5||" splits into
            // groups [0, 10] and [5].
            var info = Button(1, "SpawnEnemyProbabilites;0;:60::40:\nGoldForEventsWhitSpawn;0;20::40\n"
                + "IndexForEventsWhitSpawn;0;1:2\nCountForEventsWhitSpawn;0;;\n"
                + "GoldForEventsWhitUpSpawnProbability;0;30\nUpSpawnProbabilityEvents;0;0:10|5||");
            info.SetLevelSettingsByThisLevel();
            // Reading twice gives the same lists, so they are replaced rather than appended to.
            info.SetLevelSettingsByThisLevel();
            Assert.Equal(new float[] { 60, 40 }, LevelSettings.SpawningEnemiesProbabilites);
            Assert.Equal(new[] { 20, 40 }, LevelSettings.GoldForEventsWhitSpawn);
            Assert.Equal(new[] { 1, 2 }, LevelSettings.IndexForEventsWhitSpawn);
            Assert.Empty(LevelSettings.CountForEventsWhitSpawn);
            Assert.Equal(new[] { 30 }, LevelSettings.GoldForEventsWhitUpSpawnProbability);
            Assert.Equal(2, LevelSettings.UpSpawnProbabilityEvents.Count);
            Assert.Equal(new[] { 0, 10 }, LevelSettings.UpSpawnProbabilityEvents[0]);
            Assert.Equal(new[] { 5 }, LevelSettings.UpSpawnProbabilityEvents[1]);
        }

        [Fact]
        public void IntervalReadsAPointWhateverTheLocale()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The point is read as a decimal point even under de-DE, where the comma is the
                // separator.
                Button(1, "IntervalForSpawnEnemy;4;2.5").SetLevelSettingsByThisLevel();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(2.5f, LevelSettings.IntervalForSpawnEnemy);
        }

        [Fact]
        public void RowTooShortForTheLevelThrows()
        {
            // Level 2 needs a fourth field; the MaxFreeze row has only three.
            var info = Button(2, "LevelID;0;1;2\nMaxFreeze;3;4");
            Assert.Throws<IndexOutOfRangeException>(() => info.SetLevelSettingsByThisLevel());
        }
    }

    public class EnemySpawnerTests
    {
        [Fact]
        public void GoldEventSpawnsItsCountOnce()
        {
            var spawner = RuleLevel.Start();
            // Index 1 spawns armored skeletons, two of them, once at least 1 gold has been
            // spawned.
            spawner.SpawningEvents.Add(new EnemySpawner.SpawningEvent { IndexInSpawning = 1, Count = 2, MoneyForEvents = 1 });
            spawner.CheckAllEvents(0);
            Assert.Empty(RuleLevel.Enemies());

            // The event's own spawns bring the spawned gold past its threshold again.
            var two = new[] { "ArmoredSkeleton(Clone)", "ArmoredSkeleton(Clone)" };
            spawner.CheckAllEvents(1);
            Assert.Equal(two, RuleLevel.Enemies());
            spawner.CheckAllEvents(2000);
            Assert.Equal(two, RuleLevel.Enemies());
        }

        [Fact]
        public void UpSpawnEventAddsToWeightsOnceAndRenormalises()
        {
            var spawner = RuleLevel.Start();
            // Adding 0, 0, 100 gives 50, 50, 100, 0, which totals 200 and is scaled back to 100:
            // 25, 25, 50, 0.
            RuleLevel.SetWeights(spawner, 50, 50, 0, 0);
            spawner.UpSpawningEvents.Add(new EnemySpawner.UpSpawningEvent { MoneyForEvents = 100, UpSpawning = new List<int> { 0, 0, 100 } });
            // At 99 gold the threshold of 100 is not reached.
            spawner.CheckAllEvents(99);
            Assert.Equal(new float[] { 50, 50, 0, 0 }, RuleLevel.Weights(spawner));

            spawner.CheckAllEvents(100);
            Assert.Equal(new float[] { 25, 25, 50, 0 }, RuleLevel.Weights(spawner));
            // The event fires once; 200 gold adds nothing more.
            spawner.CheckAllEvents(200);
            Assert.Equal(new float[] { 25, 25, 50, 0 }, RuleLevel.Weights(spawner));
        }

        [Fact]
        public void SpawningStopsOnceSpawnedGoldPassesMoneyForWin()
        {
            var spawner = RuleLevel.Start();
            // Each enemy 0 is worth 10 gold: after two the total is 20, not past 20, so a third
            // spawns, and at 30 the other two are dropped.
            GameManager.singleton.MoneyForWin = 20;
            spawner.SubmitSpawnEvent(new EnemySpawner.SpawningEvent { IndexInSpawning = 0, Count = 5, MoneyForEvents = 1000 });
            Assert.Equal(3, RuleLevel.Enemies().Length);
        }
    }

    public class EnemyDamageTests
    {
        [Fact]
        public void ArmorTakesAPercentOffTheHit()
        {
            RuleLevel.Start();
            var enemy = RuleLevel.Spawn(1);
            enemy.Health = 100;
            enemy.Armor = 30;
            // 30 armor takes 30% off the hit: 10 becomes 7, and 100 - 7 = 93.
            enemy.TakeDamage(10);
            Assert.Equal(93, enemy.Health);
        }

        [Fact]
        public void LevelHpPercentScalesHealth()
        {
            RuleLevel.Start();
            // Enemy 0 has 5 health; at 120% it has 6, so a hit of 5 leaves 1.
            LevelSettings.MonstersHpPercent = 120;
            var enemy = RuleLevel.Spawn(0);
            enemy.TakeDamage(5);
            Assert.Equal(1, enemy.Health);
        }

        [Fact]
        public void ChainLightningLeavesTheHitEnemyForAnother()
        {
            RuleLevel.Start();
            var hit = RuleLevel.Spawn(0);
            RuleLevel.Spawn(0).transform.position = new Vector3(2, 4.5f, 0);
            var shell = UnityEngine.Object.Instantiate(ShellSpawner.Singleton.ShellForSpawnLight).GetComponent<ShellController>();
            // The chain leaves the hit enemy and heads for the one at x = 2, so it moves toward
            // positive x.
            hit.LightMinions(shell, 3, 40, 0.8f);
            Assert.True(shell.GetComponent<Rigidbody2D>().velocity.x > 0);
        }

        [Fact]
        public void NoDamageWhilePausedOrForNothing()
        {
            RuleLevel.Start();
            var enemy = RuleLevel.Spawn(0);
            GameManager.singleton.Pause();
            // While paused no damage is taken; zero and negative hits are ignored, and 5 - 3 = 2.
            enemy.TakeDamage(3);
            Assert.Equal(5, enemy.Health);

            GameManager.singleton.Continue();
            enemy.TakeDamage(0);
            enemy.TakeDamage(-3);
            Assert.Equal(5, enemy.Health);
            enemy.TakeDamage(3);
            Assert.Equal(2, enemy.Health);
        }

        [Fact]
        public void DeathAtZeroHealthPaysMoneyOnce()
        {
            RuleLevel.Start();
            var enemy = RuleLevel.Spawn(0);
            RuleLevel.Spawn(0);
            // Four damage leaves 1 health and pays nothing; the killing hit pays 10 and disables
            // the collider, and further hits pay nothing more.
            enemy.TakeDamage(4);
            Assert.Equal(0, PrefabController.GetGold());

            enemy.TakeDamage(1);
            Assert.Equal(10, PrefabController.GetGold());
            Assert.False(enemy.GetComponent<CircleCollider2D>().enabled);
            enemy.TakeDamage(1);
            Assert.Equal(10, PrefabController.GetGold());
            Assert.Equal(10, GameManager.singleton.GetCurrentMoney());
        }

        [Fact]
        public void HitSoundFollowsTheShell()
        {
            RuleLevel.Start();
            var enemy = RuleLevel.Spawn(0);
            enemy.Health = 100;
            enemy.SimpleBodySound = new AudioClip();
            enemy.IceBodySound = new AudioClip();
            enemy.PoisonBodySound = new AudioClip();
            // Both the simple and the light shell leave the simple body sound as the clip.
            foreach (var prefab in new[] { ShellSpawner.Singleton.ShellForSpawnSimple, ShellSpawner.Singleton.ShellForSpawnLight })
            {
                UnityEngine.Object.Instantiate(prefab).transform.position = enemy.transform.position;
                Game.Do("wait 0.04");
            }
            Assert.Same(enemy.SimpleBodySound, enemy.GetComponent<AudioSource>().clip);
        }

        [Fact]
        public void PoisonEndLeavesAnEnemyAtTheWallOrDyingStill()
        {
            RuleLevel.Start();
            var atWall = RuleLevel.Spawn(0);
            atWall.Health = 1000;
            atWall.transform.position = new Vector3(0, -3, 0);
            var dying = RuleLevel.Spawn(0);
            Game.Do("wait 0.1");
            // When the poison ends, neither the enemy at the wall nor the one killed by the poison
            // starts moving again.
            atWall.StartCoroutine(atWall.Poison(0.5f, 1, 0.5f));
            dying.StartCoroutine(dying.Poison(0.5f, 5, 0.5f));
            Game.Do("wait 1");
            Assert.Equal(Vector2.zero, atWall.GetComponent<Rigidbody2D>().velocity);
            Assert.Equal(Vector2.zero, dying.GetComponent<Rigidbody2D>().velocity);
        }

        [Fact]
        public void FreezeEndingInAPauseLeavesTheEnemyStillUntilPlay()
        {
            RuleLevel.Start();
            var enemy = RuleLevel.Spawn(0);
            // The one-second freeze runs out during the pause, and the enemy stays put until play
            // resumes.
            enemy.StartCoroutine(enemy.Freeze(1));
            GameManager.singleton.Pause();
            float y = enemy.transform.position.y;
            Game.Do("wait 2");
            Assert.Equal(y, enemy.transform.position.y);
            GameManager.singleton.Continue();
            Game.Do("wait 0.2");
            Assert.True(enemy.transform.position.y < y);
        }

        [Fact]
        public void TeleportAndSideStepsGoOnAfterAPause()
        {
            RuleLevel.Start();
            var runner = RuleLevel.Spawn(2);
            var mage = RuleLevel.Spawn(3);
            GameManager.singleton.Pause();
            // The pause outlasts several seconds of teleport and side-step timing; afterwards the
            // mage still teleports and the runner takes both side values.
            Game.Do("wait 3.5");
            GameManager.singleton.Continue();
            float x = mage.transform.position.x;
            var sides = new HashSet<float>();
            for (int i = 0; i < 45; i++)
            {
                Game.Do("wait 0.1");
                sides.Add(runner.SideRandomMove);
            }
            Assert.NotEqual(x, mage.transform.position.x);
            Assert.Equal(2, sides.Count);
        }

        [Fact]
        public void FreezeStopsTheEnemyForAtMostFiveSeconds()
        {
            RuleLevel.Start();
            var enemy = RuleLevel.Spawn(0);
            // Ten seconds are capped at five: still frozen at 4.9 s and free by 5.1 s.
            enemy.StartCoroutine(enemy.Freeze(10));
            float y = enemy.transform.position.y;
            Assert.Equal(RigidbodyConstraints2D.FreezeAll, enemy.GetComponent<Rigidbody2D>().constraints);

            Game.Do("wait 4.9");
            Assert.Equal(RigidbodyConstraints2D.FreezeAll, enemy.GetComponent<Rigidbody2D>().constraints);
            Assert.Equal(y, enemy.transform.position.y);
            Game.Do("wait 0.2");
            Assert.Equal(RigidbodyConstraints2D.None, enemy.GetComponent<Rigidbody2D>().constraints);
            Game.Do("wait 0.2");
            Assert.True(enemy.transform.position.y < y);
        }

        [Fact]
        public void FreezeIsShortenedByResistance()
        {
            RuleLevel.Start();
            var enemy = RuleLevel.Spawn(0);
            // 100 resistance cancels the freeze entirely; 50 halves 4 seconds to 2.
            enemy.FreezeResistant = 100;
            enemy.StartCoroutine(enemy.Freeze(4));
            Assert.Equal(RigidbodyConstraints2D.None, enemy.GetComponent<Rigidbody2D>().constraints);

            enemy.FreezeResistant = 50;
            enemy.StartCoroutine(enemy.Freeze(4));
            Game.Do("wait 1.9");
            Assert.Equal(RigidbodyConstraints2D.FreezeAll, enemy.GetComponent<Rigidbody2D>().constraints);
            Game.Do("wait 0.2");
            Assert.Equal(RigidbodyConstraints2D.None, enemy.GetComponent<Rigidbody2D>().constraints);
        }

        [Fact]
        public void PoisonLastsAtMostFiveSeconds()
        {
            RuleLevel.Start();
            var enemy = RuleLevel.Spawn(0);
            enemy.Health = 1000;
            // Ten seconds are capped at five, so 50 to 51 health is lost and none after that.
            enemy.StartCoroutine(enemy.Poison(10, 1, 1));
            Game.Do("wait 6");
            int health = enemy.Health;
            Assert.InRange(1000 - health, 50, 51);
            Game.Do("wait 2");
            Assert.Equal(health, enemy.Health);
        }
    }
}
