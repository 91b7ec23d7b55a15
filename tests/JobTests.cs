/*
 * Plays the game end to end through the Game driver and checks the loading scene, tutorial, menu,
 * day choice, level play, win, loss and pause. Each test starts from a new device or from a
 * restart that keeps saved progress, then feeds clicks, swipes and waits. It then reads the shown
 * texts, the static settings, the saved prefs and the printed output. Order inside a test matters:
 * every wait moves the scene clock on, and a click or Find names an object of the scene active at
 * that step. Tests in the assembly run one at a time because they share the statics and prefs that
 * Game.Start resets.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.Core.InternalControllers;
using Assets.Scripts.WizzardSwipeEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class JobTests
    {
        /// <summary>
        /// Day 1's start message, compared both with LevelSettings.StartingText and with the text
        /// shown in the level, so a change to day 1's text has to be made here as well.
        /// </summary>
        const string Day1Text = "Day 1. Skeletons are coming! Swipe from the wall toward them to throw a spell.";

        /// <summary>
        /// Counts only enemies whose Health is above zero, the same rule Game.Hit uses to pick its
        /// target, so a count here and a following Hit agree on which enemies are alive.
        /// </summary>
        static Enemy[] Alive()
        {
            return Object.FindObjectsOfType<Enemy>().Where(e => e.Health > 0).ToArray();
        }

        /// <summary>Day 1 on a new device: the first skeleton's card closed, both skeletons shot; the win panel is up.</summary>
        static void WinDay1(System.Action beforeLastHit = null)
        {
            Game.Start();
            // The first second is spent in the loading scene, which hands over to the menu well
            // within it; Game.WinDay1 expects to begin in the menu.
            Game.Do("wait 1");
            Game.WinDay1(beforeLastHit);
        }

        /// <summary>A quest row as the player reads it: its text, its gold and its mark.</summary>
        static string Row(string row)
        {
            // A row whose object is not active reads as hidden, so a test can tell a missing row
            // from one with empty text.
            if (Game.Find(row) == null)
            {
                return "hidden";
            }
            bool paid = Game.Find(row + "Paid").GetComponent<Image>().enabled;
            bool failed = Game.Find(row + "Failed").GetComponent<Image>().enabled;
            // Exactly one of the paid and failed marks should be enabled; both on or both off
            // reads as " ?", so a row left unset shows as a mismatch rather than as done or not
            // done.
            return Game.Text(row + "Text") + " " + Game.Text(row + "Gold") + (paid == failed ? " ?" : paid ? " done" : " not done");
        }

        static bool Unlocked(string button)
        {
            // A day counts as open only when its button is clickable and also shows the day_open
            // sprite, so a menu that updates one and not the other fails here.
            return Game.Find(button).GetComponent<Button>().interactable && Game.Find(button).GetComponent<Image>().sprite.name == "day_open";
        }

        static float Y(Enemy enemy)
        {
            return enemy.transform.position.y;
        }

        [Theory]
        [InlineData(true, "MainMenu")]
        [InlineData(false, "TutorialBase")]
        public void StartShowsVersionFillsBarThenOpensMenuOrTutorial(bool tutorialDone, string scene)
        {
            Game.Start(tutorialDone);
            // The bar's Image is taken once before any wait, so the same component is read as it
            // fills.
            var bar = Game.Find("ImageProgressBar").GetComponent<Image>();
            Game.Do("wait 0.1");
            Assert.Equal("LoadingScene", Application.loadedLevelName);
            Assert.Equal("4.2.5b", Game.Text("TextVersion"));
            // About a tenth after 0.1 s, at least 0.19 after 0.3 s, and after 0.8 s the loading
            // scene has already moved on to the menu, or to the tutorial when the tutorial flag
            // was not saved.
            Assert.InRange(bar.fillAmount, 0.05f, 0.15f);
            Game.Do("wait 0.2");
            Assert.InRange(bar.fillAmount, 0.19f, 1f);
            Game.Do("wait 0.5");
            Assert.Equal(scene, Application.loadedLevelName);
        }

        [Fact]
        public void TutorialReleasesSkeletonsInTurnAndSavesItselfComplete()
        {
            // false leaves the tutorial flag unset, so loading leads to TutorialBase.
            Game.Start(false);
            Game.Do("wait 1");
            Assert.Equal("Perform a swipe in the direction of the enemy", Game.Text("TextTutorialMessage"));
            Game.Do("click ButtonTutorialOk");
            Game.Hit("FirstSkeleton");
            Assert.Equal("Kill second skeleton!", Game.Text("TextTutorialMessage"));
            // Skeletons not yet released stand at y 4; the OK click after each message lets the
            // next one walk down, as the drop below 4 shows.
            Assert.Equal(4f, Game.Find("SecondSkeleton").transform.position.y);
            Game.Do("wait 1.5", "click ButtonTutorialOk", "wait 0.5");
            Assert.True(Game.Find("SecondSkeleton").transform.position.y < 4f);
            Assert.Equal(4f, Game.Find("LastSkeleton").transform.position.y);
            Game.Hit("SecondSkeleton");
            Game.Hit("SecondSkeleton");
            Assert.Equal("Kill last skeleton!", Game.Text("TextTutorialMessage"));
            // The last skeleton starts at 15 health and takes three swipes below; the second takes
            // two. Each Hit waits 0.7 s in all, for the spell to land.
            Assert.Equal(15, Game.Find("LastSkeleton").GetComponent<Enemy>().Health);
            Game.Do("wait 1.5", "click ButtonTutorialOk", "wait 0.5");
            Assert.True(Game.Find("LastSkeleton").transform.position.y < 4f);
            // The flag must still be unset while the last skeleton lives; only the kill that shows
            // "You win!" saves it.
            Assert.False(PrefabController.GetTutorialCompleate());
            Game.Hit("LastSkeleton");
            Game.Hit("LastSkeleton");
            Game.Hit("LastSkeleton");
            Assert.Equal("You win!", Game.Text("TextTutorialMessage"));
            Assert.True(PrefabController.GetTutorialCompleate());
            Game.Do("wait 1.5", "click ButtonTutorialOk");
            // Closing the win message goes through the loading scene to the menu.
            Assert.Equal("LoadingScene", Application.loadedLevelName);
            Game.Do("wait 1");
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }

        [Fact]
        public void MainMenuCountsStartsGivesManaOnceAndShowsDaysWithStars()
        {
            Game.Start();
            Game.Do("wait 1");
            // Each menu start adds one to the saved start counter: 1 on a new device, 2 after a
            // restart that keeps prefs.
            Assert.Equal(1, PrefabController.GetCountingStart());
            Assert.Equal("500", Game.Text("TextMana"));
            Assert.Equal("0", Game.Text("TextStars"));
            Assert.True(Unlocked("ButtonLevel1"));
            Assert.NotNull(Game.Find("Day1Marker"));
            Assert.False(Unlocked("ButtonLevel2"));

            // Progress is written straight to prefs and followed by a restart, so the menu reads
            // it as if an earlier run had saved it.
            PrefabController.SetCurrentMana(100);
            PrefabController.SetLevelCompleate(1);
            PrefabController.SetQuestForLevel(1, 0, true, 10);
            PrefabController.SetLevelCompleate(2);
            Game.Restart();
            Game.Do("wait 1");
            Assert.Equal(2, PrefabController.GetCountingStart());
            Assert.Equal("100", Game.Text("TextMana"));
            // Three stars: day 1 has two (completed plus the quest in slot 0) and day 2 has one
            // (completed only), as the Star objects below show. The marker moves to day 3, the
            // first day not completed.
            Assert.Equal("3", Game.Text("TextStars"));
            Assert.NotNull(Game.Find("Day1Star2"));
            Assert.Null(Game.Find("Day1Star3"));
            Assert.NotNull(Game.Find("Day2Star1"));
            Assert.Null(Game.Find("Day2Star2"));
            Assert.Null(Game.Find("Day1Marker"));
            Assert.NotNull(Game.Find("Day3Marker"));
            Assert.True(Unlocked("ButtonLevel3"));
            Assert.False(Unlocked("ButtonLevel4"));
        }

        [Fact]
        public void ChoosingDayLoadsItsColumnShowsStartPanelAndOpensLevel()
        {
            Game.Start();
            Game.Do("wait 1", "click ButtonLevel1");
            // Clicking a day fills the static LevelSettings from that day's data and opens the
            // start panel; the level scene loads only after ButtonStartLevel.
            Assert.Equal(1, LevelSettings.LevelId);
            Assert.Equal(20, LevelSettings.MoneyForWin);
            Assert.Equal(0, LevelSettings.MaxFreeze);
            Assert.Equal(4f, LevelSettings.IntervalForSpawnEnemy);
            Assert.Equal(Day1Text, LevelSettings.StartingText);
            Assert.Equal(new[] { 100f }, LevelSettings.SpawningEnemiesProbabilites);
            Assert.True(LevelSettings.ActiveAchivmentNoDamageOnLevel && LevelSettings.ActiveNoUseFireball);
            Assert.False(LevelSettings.ActiveAchivmentNoLose50Hp);
            Assert.Equal("Day 1", Game.Text("TextDayName"));
            // Each start-panel row shows a quest's text and gold; none is done on a new device.
            Assert.Equal("Finish level 20 not done", Row("StartQuest1"));
            Assert.Equal("Undamaged 10 not done", Row("StartQuest2"));
            Assert.Equal("Without fireball 5 not done", Row("StartQuest3"));
            Game.Do("click ButtonStartLevel");
            Assert.Equal("LoadingScene", Application.loadedLevelName);
            Game.Do("wait 1");
            Assert.Equal("Level", Application.loadedLevelName);
        }

        [Fact]
        public void LevelAppliesSettingsSpawnsAndASwipeKillsForGoldUntilSkeletonsHitTheWall()
        {
            Game.Start();
            // A health upgrade is paid for at 0 gold, then a restart lets the level read the
            // upgraded value from prefs, giving the wall 125.
            PrefabController.PayForProduct(0, CONSTANTS.CHARACTERISTICS.HEALTH);
            Game.Restart();
            Game.Do("wait 1");
            Game.Open(1);
            Assert.Equal(Day1Text, Game.Text("TextMessage"));
            // The start message keeps the game in Pause until ButtonMessageOk.
            Assert.Equal(GameManager.State.Pause, GameManager.singleton.state);
            Assert.Equal("125", Game.Text("TextHealth"));
            Assert.Equal(20, GameManager.singleton.MoneyForWin);
            // There are four spawn weights, and only the first gets day 1's 100.
            Assert.Equal(new[] { 100f, 0, 0, 0 }, EnemySpawner.Singleton.SpawningEnemies.Select(e => e.ProbabilityWeight));
            Assert.Equal(0, ShellSpawner.Singleton.MaxFreeze);
            Game.Do("click ButtonMessageOk", "wait 3");
            // No skeleton after 3 s with a spawn interval of 4; the one spawned at 4 s brings its
            // first-meeting card, closed here.
            Assert.Empty(Alive());
            Game.Do("wait 1", "click ButtonNewEnemyOk");
            Assert.Single(Alive());
            Game.Hit();
            Assert.Empty(Alive());
            // One swipe spent 5 of the 500 mana, and the kill paid the skeleton's 10 gold.
            Assert.Equal("495", Game.Text("TextMana"));
            Assert.Equal("10", Game.Text("TextMoney"));
            // The next skeleton is left alone: health is still 125 after 13 s and 120 one second
            // later, when it has reached the wall; money stays 10 since nothing else died.
            Game.Do("wait 13");
            Assert.Equal("125", Game.Text("TextHealth"));
            Game.Do("wait 1");
            Assert.Equal("120", Game.Text("TextHealth"));
            Assert.Equal("10", Game.Text("TextMoney"));
        }

        [Fact]
        public void FirstMeetingOfAnEnemyPausesAndShowsItsCardOnce()
        {
            Game.Start();
            Game.Do("wait 1");
            Game.Open(1);
            Game.Do("click ButtonMessageOk", "wait 4");
            // The new enemy's card pauses the game; the skeleton's y is unchanged a second later,
            // so enemies stay frozen while the card is up.
            Assert.Equal(GameManager.State.Pause, GameManager.singleton.state);
            Assert.Equal("Skeleton", Game.Text("TextNewEnemyName"));
            Assert.Equal("Health:5", Game.Text("TextNewEnemyHealth"));
            Assert.Equal("Money:10", Game.Text("TextNewEnemyMoney"));
            float y = Y(Alive()[0]);
            Game.Do("wait 1");
            Assert.Equal(y, Y(Alive()[0]));
            // After OK, play resumes, and 4 s later a second skeleton has spawned.
            Game.Do("click ButtonNewEnemyOk", "wait 4");
            Assert.Equal(2, Alive().Length);
            Assert.Null(Game.Find("PanelNewEnemy"));
            Assert.Equal(GameManager.State.Game, GameManager.singleton.state);

            // The restart keeps prefs, so the skeleton counts as already met: the same moment
            // passes with one skeleton, no card and no pause.
            Game.Restart();
            Game.Do("wait 1");
            Game.Open(1);
            Game.Do("click ButtonMessageOk", "wait 4");
            Assert.Single(Alive());
            Assert.Null(Game.Find("PanelNewEnemy"));
            Assert.Equal(GameManager.State.Game, GameManager.singleton.state);
        }

        [Fact]
        public void WinShowsPanelPaysQuestsOnceSavesLevelAndReports()
        {
            int before = 0;
            // The output length is taken just before the last hit, so the score line is looked for
            // only from the win on.
            WinDay1(() => before = Game.Output.Length);
            Assert.Equal(GameManager.State.Win, GameManager.singleton.state);
            Assert.Equal("Held out for 1 day!", Game.Text("TextWinTitle"));
            Assert.Equal("Finish level 20 done", Row("WinQuest1"));
            Assert.Equal("Undamaged 10 done", Row("WinQuest2"));
            Assert.Equal("Without fireball 5 done", Row("WinQuest3"));
            // The bank holds 35, which is 20 + 10 + 5, the gold of the three done quests in the
            // rows above.
            Assert.Equal(35, PrefabController.GetGoldFromBank());
            Assert.Equal("35", Game.Text("TextMoney"));
            Assert.True(PrefabController.GetLevelCompleate(1) > 0);
            Assert.Equal(3, PrefabController.GetQuestsCompleateCountForLevel(1));
            // The reached day, 1, is submitted as the score; the ten-day achievement must not fire
            // after a single day.
            Assert.Contains("score 1 submitted to " + CONSTANTS.LEADERBOARD_SCORE_ID, Game.Output.Substring(before));
            Assert.DoesNotContain("achievement " + CONSTANTS.Achivment10Levels, Game.Output);
            // Back in the menu, day 2 is open and marked, and the stars read 3 from what the win
            // saved.
            Game.Do("click ButtonWinMenu", "wait 1");
            Assert.True(Unlocked("ButtonLevel2"));
            Assert.NotNull(Game.Find("Day2Marker"));
            Assert.Equal("3", Game.Text("TextStars"));
        }

        [Fact]
        public void WinRunsOnceWhilePoisonGoesOnHittingTheDeadEnemy()
        {
            int before = 0;
            WinDay1(() =>
            {
                before = Game.Output.Length;
                var last = UnityEngine.Object.FindObjectsOfType<Enemy>().First(e => e.Health > 0);
                // Poison starts on the enemy that the next Hit kills, so its ticks go on landing
                // after the kill; a single score line after that shows the win handling ran once.
                last.StartCoroutine(last.Poison(1, 1, 1));
            });
            Assert.Single(Regex.Matches(Game.Output.Substring(before), "score 1 submitted"));
        }

        [Fact]
        public void LoseAtZeroHealthShowsQuestsKeepsNothingAndReportsFirstFail()
        {
            Game.Start();
            Game.Do("wait 1");
            Game.Open(1);
            // With the card closed and no swipes, 30 s of skeletons at the wall bring health to 0.
            Game.Do("click ButtonMessageOk", "wait 4", "click ButtonNewEnemyOk", "wait 30");
            Assert.Equal("0", Game.Text("TextHealth"));
            Assert.Equal(GameManager.State.Lose, GameManager.singleton.state);
            Assert.Equal("Finish level 20 not done", Row("LoseQuest1"));
            Assert.Equal("Undamaged 10 not done", Row("LoseQuest2"));
            // No fireball was cast, so only that quest shows done, yet nothing is saved: the level
            // stays uncompleted and its quest count is 0.
            Assert.Equal("Without fireball 5 done", Row("LoseQuest3"));
            Assert.True(PrefabController.GetLevelCompleate(1) <= 0);
            Assert.Equal(0, PrefabController.GetQuestsCompleateCountForLevel(1));
            // The first loss reports its achievement with +100.
            Assert.Contains("achievement " + CONSTANTS.AchivmentFirstFail + " +100", Game.Output);
            Game.Do("click ButtonLoseMenu", "wait 1");
            Assert.Equal("0", Game.Text("TextStars"));
            Assert.False(Unlocked("ButtonLevel2"));
        }

        [Fact]
        public void PauseContinueMessagesRestartAndMenu()
        {
            Game.Start();
            Game.Do("wait 1");
            Game.Open(1);
            // Half a second after the card, the game is paused; the pause panel's rows show
            // progress so far, with no damage taken and no fireball cast yet.
            Game.Do("click ButtonMessageOk", "wait 4", "click ButtonNewEnemyOk", "wait 0.5", "click ButtonPause");
            var gm = GameManager.singleton;
            Assert.Equal(GameManager.State.Pause, gm.state);
            Assert.Equal("Finish level 20 not done", Row("PauseQuest1"));
            Assert.Equal("Undamaged 10 done", Row("PauseQuest2"));
            Assert.Equal("Without fireball 5 done", Row("PauseQuest3"));
            float y = Y(Alive()[0]);
            Game.Do("wait 1");
            // The skeleton does not move while paused; after Continue its y drops.
            Assert.Equal(y, Y(Alive()[0]));
            Game.Do("click ButtonContinue", "wait 0.5");
            Assert.Null(Game.Find("PanelPause"));
            Assert.Equal(GameManager.State.Game, gm.state);
            Assert.True(Y(Alive()[0]) < y);

            // Restart from pause reloads Level directly, with no enemies and the start message
            // shown again. Menu from pause goes through LoadingScene.
            Game.Do("click ButtonPause", "click ButtonPauseRestart", "wait 1");
            Assert.Equal("Level", Application.loadedLevelName);
            Assert.Empty(Alive());
            Assert.Equal(Day1Text, Game.Text("TextMessage"));
            Game.Do("click ButtonMessageOk", "click ButtonPause", "click ButtonPauseMenu");
            Assert.Equal("LoadingScene", Application.loadedLevelName);
            Game.Do("wait 1");
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }

        [Fact]
        public void ChoosingASecondDayInOneRunKeepsThatDaysEventsForTheSpawner()
        {
            Game.Start();
            // Days 1 and 2 are marked done, so day 3 is open.
            PrefabController.SetLevelCompleate(1);
            PrefabController.SetLevelCompleate(2);
            Game.Restart();
            Game.Do("wait 1", "click ButtonLevel2");
            Assert.Equal(new[] { 20 }, LevelSettings.GoldForEventsWhitSpawn);
            // Day 3 is chosen after closing day 2's panel in the same run; the arrays below are
            // what the settings then hold, and the spawner in the level must get them unchanged.
            Game.Do("click ButtonCloseStartLevel", "click ButtonLevel3");
            Assert.Equal(new[] { 20, 40 }, LevelSettings.GoldForEventsWhitSpawn);
            Assert.Equal(new[] { 1, 2 }, LevelSettings.IndexForEventsWhitSpawn);
            Assert.Equal(new[] { 1, 2 }, LevelSettings.CountForEventsWhitSpawn);
            Assert.Equal(new[] { 30 }, LevelSettings.GoldForEventsWhitUpSpawnProbability);
            Assert.Equal(new[] { 0, 10, 10 }, LevelSettings.UpSpawnProbabilityEvents.Single());
            Game.Do("click ButtonStartLevel", "wait 1");
            var spawner = EnemySpawner.Singleton;
            // Each spawn event reads as its gold, its spawn index and its count.
            Assert.Equal(new[] { "20 1 1", "40 2 2" }, spawner.SpawningEvents.Select(e => e.MoneyForEvents + " " + e.IndexInSpawning + " " + e.Count));
            Assert.Equal(30f, spawner.UpSpawningEvents.Single().MoneyForEvents);
            Assert.Equal(new[] { 0, 10, 10 }, spawner.UpSpawningEvents.Single().UpSpawning);
        }

        [Fact]
        public void WinWithFirstQuestDoneAndSecondFailedSavesEachInItsSlot()
        {
            // Clearing NoUseFireball before the last hit fails the third quest only.
            WinDay1(() => GameManager.singleton.NoUseFireball = false);
            Assert.Equal("Undamaged 10 done", Row("WinQuest2"));
            Assert.Equal("Without fireball 5 not done", Row("WinQuest3"));
            // 30 is 20 + 10, the gold of the two done quests.
            Assert.Equal(30, PrefabController.GetGoldFromBank());
            // The test expects 1 in quest slot 0 and -1 in slot 1, with a done count of 2 for day
            // 1.
            Assert.Equal(1, PrefabController.GetQuestForLevel(1, 0));
            Assert.Equal(-1, PrefabController.GetQuestForLevel(1, 1));
            Assert.Equal(2, PrefabController.GetQuestsCompleateCountForLevel(1));
            // Reopening day 1 from the menu shows the same marks, read back from prefs.
            Game.Do("click ButtonWinMenu", "wait 1", "click ButtonLevel1");
            Assert.Equal("Finish level 20 done", Row("StartQuest1"));
            Assert.Equal("Undamaged 10 done", Row("StartQuest2"));
            Assert.Equal("Without fireball 5 not done", Row("StartQuest3"));
        }
    }
}
