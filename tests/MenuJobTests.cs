/*
 * Covers the menu's panels and the services behind it: the mana offer, shop, purchases, ads, game
 * services, sound, language and the progress wipe. Each test starts a new device through
 * Game.Start and sometimes seeds prefs directly through PrefabController. It checks both the shown
 * texts and the lines the plugins print into Game.Output, where their effects are counted. Some
 * steps call controllers directly instead of clicking, to reach a state or timing a click does not
 * give.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using UM;
using UnionAssets.FLE;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Panels, the mana offer, shop, purchases, ads, social, sound, languages and the progress reset.</summary>
    public class MenuJobTests
    {
        /// <summary>
        /// Sound effects play through the AudioSource on NoislyController's object; the tests read
        /// its volume and its current clip from it.
        /// </summary>
        static AudioSource Sounds
        {
            get { return NoislyController.Initiates.GetComponent<AudioSource>(); }
        }

        /// <summary>
        /// Counts occurrences in everything printed since the last start; the text is escaped, so
        /// it is matched literally.
        /// </summary>
        static int Count(string printed)
        {
            return Regex.Matches(Game.Output, Regex.Escape(printed)).Count;
        }

        [Fact]
        public void PanelsShowAndCloseByTypeWithClickAndEscape()
        {
            Game.Start();
            // Escape right after the start, while still in the loading scene, quits.
            Game.Do("key escape");
            Assert.True(Engine.Quitted);

            Game.Restart();
            Game.Do("wait 1", "click ButtonLevel1");
            Assert.NotNull(Game.Find("PanelStartLevel"));
            Assert.NotNull(Game.Find("Blackout"));
            Assert.Equal("click", Sounds.clip.name);
            Assert.True(Sounds.isPlaying);
            // Escape closes the top panel together with its blackout.
            Game.Do("key escape");
            Assert.Null(Game.Find("PanelStartLevel"));
            Assert.Null(Game.Find("Blackout"));

            Game.Do("click ButtonShop", "click ButtonUpgradeShell");
            var shop = Game.Find("PanelShop").GetComponent<RectTransform>();
            // The shop slides in: its x is 0 while it is open and 1080 after escape closes it.
            Assert.Equal(0f, shop.anchoredPosition.x);
            Assert.NotNull(Game.Find("PanelBuyItem"));
            // Back on the item panel returns to the shop, not to the menu.
            Game.Do("click ButtonBuyBack");
            Assert.Null(Game.Find("PanelBuyItem"));
            Assert.NotNull(Game.Find("PanelShop"));
            Game.Do("key escape");
            Assert.Null(Game.Find("PanelShop"));
            Assert.Equal(1080f, shop.anchoredPosition.x);

            // With every panel closed, escape in the menu does not quit.
            Game.Do("key escape");
            Assert.False(Engine.Quitted);
        }

        [Fact]
        public void OutOfManaOfferGivesManaForAnAd()
        {
            Game.Start();
            // Before SocialController.Start has run, no video is ready yet.
            Assert.False(SocialController.Singleton.ShowUnity3DAds());
            Assert.Contains("pop-up: Loading...", Game.Output);
            // Without internet the same call fails and shows a connection message instead.
            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.False(SocialController.Singleton.ShowUnity3DAds());
            Assert.Contains("pop-up: Please check your Internet connection", Game.Output);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

            Game.Do("wait 1");
            // With 1 mana, opening a day brings up the mana panel and pauses the game.
            PrefabController.SetCurrentMana(1);
            Game.Open(1);
            Assert.NotNull(Game.Find("PanelMana"));
            Assert.Equal(GameManager.State.Pause, GameManager.singleton.state);
            // A skipped ad, by click or by a direct call, gives nothing and leaves the panel up; a
            // finished one adds 500 (1 to 501) and closes the panel.
            Advertisement.Result = ShowResult.Skipped;
            Game.Do("click ButtonManaAd");
            SocialController.Singleton.ViewAdsForMana();
            Assert.NotNull(Game.Find("PanelMana"));
            Assert.Equal(1, PrefabController.GetCurrentMana());
            Advertisement.Result = ShowResult.Finished;
            Game.Do("click ButtonManaAd");
            Assert.Null(Game.Find("PanelMana"));
            Assert.Equal("501", Game.Text("TextMana"));
            Assert.Equal(501, PrefabController.GetCurrentMana());
        }

        [Fact]
        public void ShopSellsUpgradesAndManaPotions()
        {
            Game.Start();
            // 1550 gold goes into the bank before the menu loads.
            PrefabController.AddGoldToBank(1550);
            Game.Do("wait 1", "click ButtonShop");
            Assert.Equal("30", Game.Text("TextUpgradeHealthPrice"));
            Assert.Equal("20", Game.Text("TextUpgradeShellPrice"));
            Assert.Equal("60", Game.Text("TextUpgradeLightPrice"));

            // Three potions take 1500 gold, leaving 50, and the mana text then reads 1000.
            Game.Do("click ButtonManaPotion500", "click ButtonManaPotion500", "click ButtonManaPotion500");
            Assert.Equal("1000", Game.Text("TextMana"));
            Assert.Equal("50", Game.Text("TextGold"));

            Game.Do("click ButtonUpgradeHealth");
            Assert.Equal("Update HEALTH ?", Game.Text("TextItemContent"));
            Assert.Equal("30 gold", Game.Text("TextItemCost"));
            // Buying health costs 30 (50 to 20) and raises the next price to 70.
            Game.Do("click ButtonBuyOk");
            Assert.Equal("20", Game.Text("TextGold"));
            Assert.Equal("70", Game.Text("TextUpgradeHealthPrice"));
            Assert.Equal(1, PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.HEALTH));

            // Light at 60 is above the 20 left, so the panel refuses and shows no OK button.
            Game.Do("click ButtonUpgradeLight");
            Assert.Equal("Not enough gold", Game.Text("TextItemContent"));
            Assert.Null(Game.Find("ButtonBuyOk"));
            Assert.Equal(0, PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.LIGHT));

            Game.Do("click ButtonBuyBack");
            // The bought health level carries into the level: 125 health and the wall_stone
            // sprite.
            Game.Open(1);
            Assert.Equal("125", Game.Text("TextHealth"));
            Assert.Equal("wall_stone", Game.Find("Wall").GetComponent<SpriteRenderer>().sprite.name);
        }

        [Fact]
        public void PurchasesGrantOnlyWhenPaid()
        {
            Game.Start();
            // Before AnswerPaid is set, every buy click leaves the gold and the no-ads item as
            // they were, though the purchase service reports itself inited.
            Game.Do("wait 1", "click ButtonBuySmallGold", "click ButtonBuyMiddleGold", "click ButtonBuyBigGold", "click ButtonNoAds",
                "click ButtonRestorePurchases", "click ButtonProductCosts");
            Assert.Equal(0, PrefabController.GetGold());
            Assert.False(PrefabController.GetNoAdsItem());
            Assert.Contains("INAP INITED: True", Game.Output);

            UM_InAppPurchaseManager.AnswerPaid = true;
            Game.Do("click ButtonBuySmallGold", "click ButtonBuyMiddleGold", "click ButtonBuyBigGold", "click ButtonNoAds");
            // The three gold packs together give 14000.
            Assert.Equal(14000, PrefabController.GetGold());
            Assert.True(PrefabController.GetNoAdsItem());

            // With no-ads owned, interstitial calls print nothing new.
            int shown = Count("interstitial ad shown");
            for (int i = 0; i < 3; i++)
            {
                MoPubApi.Singleton.ShowInterstitial();
            }
            Assert.Equal(shown, Count("interstitial ad shown"));
        }

        [Fact]
        public void AdsShowEveryThirdInterstitialAndRewardVideos()
        {
            Game.Start();
            Game.Do("wait 1");
            Assert.Equal(0, Count("interstitial ad shown"));
            // The start made two calls, so this is the third.
            MoPubApi.Singleton.ShowInterstitial();
            Assert.Equal(1, Count("interstitial ad shown"));
            MoPubApi.Singleton.ShowInterstitial();
            MoPubApi.Singleton.ShowInterstitial();
            // Every third call shows an ad: calls 3 and 6 print, calls 4 and 5 do not.
            Assert.Equal(1, Count("interstitial ad shown"));
            MoPubApi.Singleton.ShowInterstitial();
            Assert.Equal(2, Count("interstitial ad shown"));

            // The menu's video button adds 500, taking mana from 500 to 1000.
            Game.Do("click ButtonVideoForMana");
            Assert.Equal("1000", Game.Text("TextMana"));
            Assert.Equal(1000, PrefabController.GetCurrentMana());

            PrefabController.SetCurrentMana(0);
            Game.Open(1);
            Assert.NotNull(Game.Find("PanelMana"));
            // With the mana panel open, a rewarded video closes it and gives 500 mana, starting
            // from 0, within 0.1 s.
            MoPubApi.Singleton.ShowRewardedVideo();
            Game.Do("wait 0.1");
            Assert.Null(Game.Find("PanelMana"));
            Assert.Equal("500", Game.Text("TextMana"));
        }

        [Fact]
        public void SocialSignInBoardsAchievementsShareRateAndNotifications()
        {
            Game.Start();
            // Nine completed days and 70 gold in the bank set up the score, gold and achievement
            // checks below.
            for (int level = 1; level <= 9; level++)
            {
                PrefabController.SetLevelCompleate(level);
            }
            PrefabController.AddGoldToBank(70);
            var services = SA_Singleton<UM_GameServiceManager>.instance;
            Game.Do("wait 1", "click ButtonSignIn");
            Assert.Equal(UM_ConnectionState.CONNECTED, services.ConnectionSate);
            // Signing in submits score 10.
            Assert.Contains("score 10 submitted to " + CONSTANTS.LEADERBOARD_SCORE_ID, Game.Output);
            Game.Do("wait 3", "click ButtonSignOut");
            Game.Open(1);
            // The game goes to a level and back while signed out: the connection stays closed, and
            // the controller prints its start line once and exists once, so it lasts across scenes
            // without a copy.
            Game.Do("click ButtonMessageOk", "click ButtonPause", "click ButtonPauseMenu", "wait 5");
            Assert.Equal(UM_ConnectionState.DISCONNECTED, services.ConnectionSate);
            Assert.Equal(1, Count("Im alive!"));
            Assert.Single(Engine.SceneObjects, o => o.name == "SocialController");

            // Leaderboards and achievements reconnect first when disconnected, then report the 70
            // gold and the ten-day achievement but not the twenty-day one.
            Game.Do("click ButtonLeaderboards");
            Assert.Equal(UM_ConnectionState.CONNECTED, services.ConnectionSate);
            Assert.Contains("[game services] leaderboards shown", Game.Output);
            Assert.Contains("score 70 submitted to " + CONSTANTS.LEADERBOARD_GOLD_ID, Game.Output);

            Game.Do("click ButtonAchievements");
            Assert.Contains("achievement " + CONSTANTS.Achivment10Levels + " +100", Game.Output);
            Assert.DoesNotContain("achievement " + CONSTANTS.Achivment20Levels, Game.Output);
            Assert.Contains("[game services] achievements shown", Game.Output);

            Game.Do("click ButtonShare", "click ButtonRate", "click ButtonMoreApps", "click ButtonNotifications");
            Assert.Contains("[share] Wizzard: https://share.example/en", Game.Output);
            Assert.Contains("[OpenURL] market://details?id=" + CONSTANTS.PACKAGE_ID, Game.Output);
            Assert.Contains("[OpenURL] https://play.google.com/store/apps/dev", Game.Output);
            // Notification delays are read from the output in print order and must be 2, 5, 7, 14
            // and 28 s.
            var seconds = Regex.Matches(Game.Output, @"\[notifications\] #\d+ in (\d+) s:").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "2", "5", "7", "14", "28" }, seconds);
            Assert.Contains("in 2 s: Wizzard! The winter is coming...", Game.Output);
        }

        [Fact]
        public void SoundSettingsAreSavedAndRestoredAndSoundsPlay()
        {
            Game.Start();
            // Each toggle turns music or sounds off and saves 0 to prefs.
            Game.Do("wait 1", "click ButtonMusic", "click ButtonSound");
            Assert.Equal(0f, MusicController.Singlethon.GetVolume());
            Assert.Equal(0f, Sounds.volume);
            Assert.Equal(0f, PrefabController.GetMusicVolume());
            Assert.Equal(0f, PrefabController.GetNoislyVolume());

            // A restart reads the saved 0; toggling again restores 1 and saves it.
            Game.Restart();
            Game.Do("wait 1");
            Assert.Equal(0f, MusicController.Singlethon.GetVolume());
            Assert.Equal(0f, Sounds.volume);
            Game.Do("click ButtonMusic", "click ButtonSound");
            Assert.Equal(1f, MusicController.Singlethon.GetVolume());
            Assert.Equal(1f, Sounds.volume);
            Assert.Equal(1f, PrefabController.GetNoislyVolume());

            Game.Do("click ButtonShop");
            Assert.Equal("click", Sounds.clip.name);
            Assert.True(Sounds.isPlaying);
            Game.Do("click ButtonCloseShop");
            // Winning day 1 then plays the win clip.
            Game.WinDay1();
            Assert.NotNull(Game.Find("PanelWin"));
            Assert.Equal("win", Sounds.clip.name);
            Assert.True(Sounds.isPlaying);
        }

        [Theory]
        [InlineData("ru_RU.UTF-8", "Удержи стену!", "logo_ru", "Зима близко...", "Загрузка...")]
        [InlineData("de_DE.UTF-8", "Hold the wall!", "logo_en", "The winter is coming...", "Loading...")]
        public void LanguageFollowsTheSystem(string lang, string title, string logo, string notification, string popup)
        {
            // The environment values are saved here and put back in finally, because later tests
            // read the same process environment.
            string oldLang = Environment.GetEnvironmentVariable("LANG");
            string oldAll = Environment.GetEnvironmentVariable("LC_ALL");
            try
            {
                Environment.SetEnvironmentVariable("LANG", lang);
                // LC_ALL is cleared, since it overrides LANG when the locale is looked up.
                Environment.SetEnvironmentVariable("LC_ALL", null);
                Game.Start();
                Game.Do("wait 1", "click ButtonNotifications");
                Assert.Equal(title, Game.Text("TextTitle"));
                Assert.Equal(logo, Game.Find("ImageLogo").GetComponent<Image>().sprite.name);
                Assert.Contains(notification, Game.Output);
                // PushNotification gets an English and a Russian text and shows the one for the
                // system language; German falls back to English.
                SocialController.Singleton.PushNotification("Loading...", "Загрузка...");
                Assert.Contains("pop-up: " + popup, Game.Output);
            }
            finally
            {
                Environment.SetEnvironmentVariable("LANG", oldLang);
                Environment.SetEnvironmentVariable("LC_ALL", oldAll);
            }
        }

        [Fact]
        public void RestartProgressWipesEverythingAndReloadsTheMenu()
        {
            Game.Start();
            PrefabController.AddGoldToBank(300);
            PrefabController.SetLevelCompleate(1);
            PrefabController.SetNoAdsItem(true);
            Game.Do("wait 1");
            Assert.Equal("300", Game.Text("TextGold"));
            Assert.Equal("1", Game.Text("TextStars"));
            // Mana is changed after the menu loads, to check that the wipe resets it to 500.
            PrefabController.SetCurrentMana(40);

            // The wipe clears every saved value checked below and is back in the menu within 0.1
            // s.
            Game.Do("click ButtonRestartProgress", "wait 0.1");
            Assert.Equal("MainMenu", Application.loadedLevelName);
            Assert.Equal("0", Game.Text("TextGold"));
            Assert.Equal("0", Game.Text("TextStars"));
            Assert.Equal("500", Game.Text("TextMana"));
            Assert.Equal("day_locked", Game.Find("ButtonLevel2").GetComponent<Image>().sprite.name);
            Assert.Equal(-1, PrefabController.GetLevelCompleate(1));
            Assert.False(PrefabController.GetNoAdsItem());
            Assert.False(PrefabController.GetTutorialCompleate());
            // The start counter reads 1, so the reload counted as a first start.
            Assert.Equal(1, PrefabController.GetCountingStart());

            // The replayed tutorial brings only its own three skeletons.
            Game.Do("click ButtonLevel1", "click ButtonStartLevel", "wait 1", "click ButtonTutorialOk", "wait 9");
            Assert.Equal("TutorialBase", Application.loadedLevelName);
            Assert.Null(Game.Find("Skeleton(Clone)"));
        }
    }
}
