/*
 * Builds each of the four scenes entirely in code and registers them with Engine under names in
 * build order, so Player.Start can load index 0. Each scene method adds a tagged camera and a
 * PanelsManager first, then adds manager components and fills in their fields. It then creates
 * labels, images, sprites and buttons whose click actions call those managers or show and close
 * panels. Every object is made through Obj, which puts it at a local position under an optional
 * parent, and the art is blank sprites known only by name. Panels start inactive, so their buttons
 * become clickable only after Show.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Core;
using Assets.Scripts.WizzardSwipeEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The four scenes, built in code the way the editor would have laid them out: the objects,
    /// components and inspector values that the scripts read, with blank placeholder art.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Player.Start calls Register on every start; after the first call this flag makes it
        /// return at once, so each scene is added only once.
        /// </summary>
        static bool _registered;

        /// <summary>Registers the scenes once, in build order.</summary>
        public static void Register()
        {
            if (_registered)
                return;
            _registered = true;
            // Registration order gives the indices: LoadingScene 0, MainMenu 1, Level 2,
            // TutorialBase 3. The names are what LoadSceneBySplash calls use, such as "MainMenu"
            // and "Level".
            Engine.AddScene("LoadingScene", LoadingScene);
            Engine.AddScene("MainMenu", MainMenu);
            Engine.AddScene("Level", Level);
            Engine.AddScene("TutorialBase", Tutorial);
        }

        // ---- scene 0: the loading screen and the objects that live on ----

        static void LoadingScene()
        {
            MainCamera();
            Panels();
            // The loading screen's progress image and version label are children of its own
            // object.
            var loading = Obj("LoadingScreen").AddComponent<LoadingScreen>();
            loading.ImageProgressBar = Picture("ImageProgressBar", loading.gameObject, "progress_bar");
            // The bar starts at a fill of 0, so it is empty when the scene opens.
            loading.ImageProgressBar.fillAmount = 0;
            loading.TextViewVersion = Label("TextVersion", loading.gameObject);

            var music = Obj("MusicController").AddComponent<MusicController>();
            // One music entry, with a blank clip named main_theme.
            music.musicClips = new List<MusicController.MusicClips>
            {
                new MusicController.MusicClips { AudioClip = new AudioClip { name = "main_theme" } }
            };
            var sounds = Obj("NoislyController").AddComponent<NoislyController>();
            // Two sound groups, Click and Win, each holding a single blank clip.
            sounds.audioClips = new List<NoislyController.AudioClips> { Sounds("Click"), Sounds("Win") };

            Obj("MoPubApi").AddComponent<MoPubApi>();

            // The share picture is a blank 1x1 texture. The four price labels are children of the
            // controller object.
            var social = Obj("SocialController").AddComponent<SocialController>();
            social.Texture2DForSharing = new Texture2D(1, 1) { name = "share_picture" };
            social.TextViewNoAdsCost = Label("TextNoAdsCost", social.gameObject);
            social.TextViewSmallPackCost = Label("TextSmallPackCost", social.gameObject);
            social.TextViewMiddlePackCost = Label("TextMiddlePackCost", social.gameObject);
            social.TextViewBigPackCost = Label("TextBigPackCost", social.gameObject);
        }

        static NoislyController.AudioClips Sounds(string name)
        {
            // Sounds("Click") makes a clip named "click" inside a group named "Click".
            var clip = new AudioClip { name = name.ToLowerInvariant() };
            return new NoislyController.AudioClips { name = name, audioClips = new List<AudioClip> { clip } };
        }

        // ---- scene 1: the main menu ----

        static void MainMenu()
        {
            MainCamera();
            Panels();
            var menu = Obj("MenuManager").AddComponent<MenuManager>();
            // Both labels are children of the MenuManager object.
            menu.TextViewStartsBank = Label("TextStars", menu.gameObject);
            menu.TextViewMana = Label("TextMana", menu.gameObject);

            // The title is a root label that carries both an English and a Russian string. The
            // logo does the same with two sprites.
            var title = Label("TextTitle", null).gameObject.AddComponent<MultyLanguageText>();
            title.EnglishLanguage = "Hold the wall!";
            title.RussianLanguage = "Удержи стену!";
            var logo = Obj("ImageLogo").AddComponent<MultyLanguageImage>();
            logo.EnglishLanguage = Art("logo_en");
            logo.RussianLanguage = Art("logo_ru");

            // The start panel holds the chosen day's name, three quest rows, and the buttons that
            // load the Level scene or close the panel.
            var start = Panel("PanelStartLevel");
            menu.PanelStartLevel = start;
            menu.TextViewLevelName = Label("TextDayName", start);
            menu.Quests = QuestRows("Start", start);
            Btn("ButtonStartLevel", start, () => menu.LoadSceneBySplash("Level"));
            Btn("ButtonCloseStartLevel", start, () => Close(start));

            // Reads WizzardLevels.csv from the application's base directory each time this scene
            // is built. File.ReadAllText throws if the file is absent. The one sheet is shared by
            // all five day buttons.
            var sheet = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "WizzardLevels.csv")));
            Sprite open = Art("day_open"), locked = Art("day_locked");
            // Days 1 to 5, each sharing the same open and locked sprites.
            for (int day = 1; day <= 5; day++)
                LevelButton(day, sheet, open, locked);

            Shop();

            // These root buttons are active from the start. Each lambda reads its singleton only
            // when clicked, not while the scene is built.
            Btn("ButtonMusic", null, () => MusicController.Singlethon.SwitchVolume());
            Btn("ButtonSound", null, () => NoislyController.Initiates.SwitchVolume());
            Btn("ButtonRestartProgress", null, () => menu.RestartProgress());
            Btn("ButtonVideoForMana", null, () => MoPubApi.Singleton.ShowRewardedVideo());

            Btn("ButtonSignIn", null, () => SocialController.Singleton.SignIn());
            Btn("ButtonSignOut", null, () => SocialController.Singleton.SignOut());
            Btn("ButtonLeaderboards", null, () => SocialController.Singleton.ShowLeaderBoardsUI());
            Btn("ButtonAchievements", null, () => SocialController.Singleton.ShowAchivments());
            Btn("ButtonShare", null, () => SocialController.Singleton.Share());
            Btn("ButtonRate", null, () => SocialController.Singleton.Rate());
            Btn("ButtonMoreApps", null, () => SocialController.Singleton.MoreApps());
            Btn("ButtonBuySmallGold", null, () => SocialController.Singleton.BaySmallGoldPack());
            Btn("ButtonBuyMiddleGold", null, () => SocialController.Singleton.BayMiddleGoldPack());
            Btn("ButtonBuyBigGold", null, () => SocialController.Singleton.BayBigGoldPack());
            Btn("ButtonNoAds", null, () => SocialController.Singleton.NoAdsInApp());
            Btn("ButtonRestorePurchases", null, () => SocialController.Singleton.RestorePurchases());
            Btn("ButtonProductCosts", null, () => SocialController.Singleton.GetProductCosts());
            Btn("ButtonNotifications", null, () => SocialController.Singleton.PushNotifier());
        }

        /// <summary>
        /// A day on the map. LevelButtonInfo renames its object to LevelButton_levelID_N and joins
        /// the child button itself.
        /// </summary>
        static void LevelButton(int day, TextAsset sheet, Sprite open, Sprite locked)
        {
            // For day 2 this makes LevelButton2, with Day2Marker, Day2Name, Day2Star1..Day2Star3
            // and ButtonLevel2 as children.
            var info = Obj("LevelButton" + day).AddComponent<LevelButtonInfo>();
            info.LevelId = day;
            info.LevelSettingsFile = sheet;
            info.SpriteOn = open;
            info.SpriteOff = locked;
            info.ImageCurrentLevelIndex = Picture("Day" + day + "Marker", info.gameObject, "current_day");
            // The current-day marker and the three stars start hidden.
            info.ImageCurrentLevelIndex.gameObject.SetActive(false);
            info.TextViewLevelName = Label("Day" + day + "Name", info.gameObject);
            info.Stars = new List<GameObject>();
            for (int i = 1; i <= 3; i++)
            {
                var star = Picture("Day" + day + "Star" + i, info.gameObject, "star").gameObject;
                star.SetActive(false);
                info.Stars.Add(star);
            }
            // Passing null adds no listener, so this button does nothing on click unless a
            // listener is added elsewhere.
            Btn("ButtonLevel" + day, info.gameObject, null);
        }

        static void Shop()
        {
            var shop = Obj("ShopController").AddComponent<ShopController>();
            shop.TextViewGoldBank = Label("TextGold", shop.gameObject);
            // Each upgrade gets three lists of three values each; L builds a fresh list for each
            // one, so no two fields share a list.
            shop.GoldForUpgradeHealth = L(30, 60, 120);
            shop.IncreaseGoldForUpgradeHealth = L(0, 10, 20);
            shop.MultyPlyForUpgradeHealth = L(1, 1, 2);
            shop.GoldForUpgradeSimpleShell = L(20, 40, 80);
            shop.IncreaseGoldForUpgradeSimpleShell = L(0, 5, 10);
            shop.MultyPlyForUpgradeSimpleShell = L(1, 1, 1);
            shop.GoldForUpgradeFreezeShell = L(40, 80, 160);
            shop.IncreaseGoldForUpgradeFreezeShell = L(0, 10, 20);
            shop.MultyPlyForUpgradeFreezeShell = L(1, 1, 1);
            shop.GoldForUpgradePoisonShell = L(50, 100, 200);
            shop.IncreaseGoldForUpgradePoisonShell = L(0, 10, 20);
            shop.MultyPlyForUpgradePoisonShell = L(1, 1, 1);
            shop.GoldForUpgradeLightShell = L(60, 120, 240);
            shop.IncreaseGoldForUpgradeLightShell = L(0, 10, 20);
            shop.MultyPlyForUpgradeLightShell = L(1, 1, 1);
            shop.GoldForUpgradeFireballShell = L(50, 100, 200);
            shop.IncreaseGoldForUpgradeFireballShell = L(0, 10, 20);
            shop.MultyPlyForUpgradeFireballShell = L(1, 1, 1);

            // The shop panel moves in and closes to the right; the buy panel uses the
            // Manifestation animation. All other panels keep the default Display.
            var shopPanel = Panel("PanelShop", PanelMovingParams.AnimationShowingType.Moving);
            shopPanel.GetComponent<PanelMovingParams>().SideClose = CONSTANTS.SIDE.RIGHT;
            Btn("ButtonShop", null, () => Show(shopPanel));
            Btn("ButtonCloseShop", shopPanel, () => Close(shopPanel));

            var buy = Panel("PanelBuyItem", PanelMovingParams.AnimationShowingType.Manifestation);
            shop.TextViewItemName = Label("TextItemName", buy);
            shop.TextViewItemContent = Label("TextItemContent", buy);
            shop.TextViewItemCost = Label("TextItemCost", buy);
            // The OK button tries the purchase and then closes the buy panel, whatever the result.
            shop.ButtonOkForBuyItem = Btn("ButtonBuyOk", buy, () => { shop.TryToByItem(); Close(buy); });
            // The back button gets a RectTransform, stored on the shop as buttonBack.
            shop.buttonBack = Btn("ButtonBuyBack", buy, () => Close(buy)).gameObject.AddComponent<RectTransform>();

            // One upgrade button for each value of the enum.
            foreach (CONSTANTS.CHARACTERISTICS characteristic in Enum.GetValues(typeof(CONSTANTS.CHARACTERISTICS)))
            {
                // Keeps the first letter and lower-cases the rest, so an enum name such as ABC
                // becomes Abc and the button is named ButtonUpgradeAbc.
                string name = characteristic.ToString().Substring(0, 1) + characteristic.ToString().Substring(1).ToLowerInvariant();
                // `upgrade` is declared before the button so its lambda can capture it. It is
                // assigned right after Btn returns, so by the time anyone clicks, the lambda sees
                // the ButtonShowParametrs.
                ButtonShowParametrs upgrade = null;
                var button = Btn("ButtonUpgrade" + name, shopPanel, () => { shop.UpgradeByButton(upgrade); Show(buy); });
                upgrade = button.gameObject.AddComponent<ButtonShowParametrs>();
                upgrade.Characteristic = characteristic;
                upgrade.TextViewGoldForUpgrade = Label("TextUpgrade" + name + "Price", button.gameObject);
            }
            foreach (var potion in shop.ManaPotions)
            {
                // The gold value is copied, as in the level's mana panel, so each button passes
                // the price read at build time.
                int gold = potion.Gold;
                Btn("ButtonManaPotion" + gold, shopPanel, () => shop.TryToBuyMana(gold));
            }
        }

        // ---- helpers ----

        static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent.transform;
            // The position is set after parenting, so x and y are relative to the parent, or world
            // coordinates when there is no parent. z is always 0.
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        static Sprite Art(string name)
        {
            // A placeholder sprite that has only a name, which the screen dump prints.
            return new Sprite { name = name };
        }

        static Text Label(string name, GameObject parent)
        {
            return Obj(name, parent).AddComponent<Text>();
        }

        static Image Picture(string name, GameObject parent, string sprite = null)
        {
            // With no sprite name the image has no sprite, and Player's screen dump leaves it out.
            var image = Obj(name, parent).AddComponent<Image>();
            if (sprite != null)
                image.sprite = Art(sprite);
            return image;
        }

        static SpriteRenderer Figure(string name, GameObject parent, float x, float y, string sprite)
        {
            var renderer = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
            renderer.sprite = Art(sprite);
            return renderer;
        }

        static Button Btn(string name, GameObject parent, Action onClick)
        {
            var go = Obj(name, parent);
            // Each button gets an Image as well as its Button component.
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            // A null action adds no listener. Otherwise the listener wraps the action and calls it
            // on each click.
            if (onClick != null)
                button.onClick.AddListener(() => onClick());
            return button;
        }

        /// <summary>A panel that PanelsManager shows and closes; hidden at first.</summary>
        static GameObject Panel(string name, PanelMovingParams.AnimationShowingType type = PanelMovingParams.AnimationShowingType.Display)
        {
            var panel = Obj(name);
            // The panel is a root object; its show and close style is stored on PanelMovingParams.
            panel.AddComponent<PanelMovingParams>().AnimationType = type;
            // Starting inactive hides the panel and every child button until Show is called.
            panel.SetActive(false);
            return panel;
        }

        static void Show(GameObject panel)
        {
            // Show and Close go through PanelsManager.Singlethon, so the PanelsManager built by
            // Panels must exist before any of these buttons is clicked.
            PanelsManager.Singlethon.Show(panel);
        }

        static void Close(GameObject panel)
        {
            PanelsManager.Singlethon.Close(panel);
        }

        /// <summary>Three quest rows; each row object holds its texts and its two marks.</summary>
        static List<Quest> QuestRows(string prefix, GameObject parent)
        {
            var rows = new List<Quest>();
            for (int i = 1; i <= 3; i++)
            {
                // For the prefix "Pause" the rows are PauseQuest1..PauseQuest3, each holding for
                // example PauseQuest1Text, PauseQuest1Gold, PauseQuest1Paid and PauseQuest1Failed.
                string name = prefix + "Quest" + i;
                var row = Obj(name, parent);
                rows.Add(new Quest
                {
                    TextQuest = Label(name + "Text", row),
                    TextQuestMoney = Label(name + "Gold", row),
                    ImageMoney = Picture(name + "Paid", row, "coin"),
                    ImageFailed = Picture(name + "Failed", row, "cross"),
                });
            }
            // Every scene gets three rows per panel, because the count is fixed at three.
            return rows;
        }

        static void MainCamera()
        {
            var camera = Obj("MainCamera");
            // The camera sits at z -10, behind the z 0 plane where Obj puts every object.
            camera.transform.position = new Vector3(0, 0, -10);
            // The tag is what Camera.main finds, and Player uses Camera.main to turn world
            // positions into screen points.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
        }

        /// <summary>PanelsManager with its Etalon, whose anchored position gives the screen size.</summary>
        static void Panels()
        {
            var manager = Obj("PanelsManager").AddComponent<PanelsManager>();
            // Etalon is a child of the manager, and its RectTransform is added before the position
            // is set.
            manager.Etalon = Obj("Etalon", manager.gameObject);
            manager.Etalon.AddComponent<RectTransform>().anchoredPosition = new Vector2(1080, 1920);
        }

        static List<int> L(params int[] values)
        {
            // Copies the arguments into a new list.
            return new List<int>(values);
        }
    }
}
