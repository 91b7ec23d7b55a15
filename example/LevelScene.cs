/*
 * Builds the level scene and the tutorial scene that reuses it. Level adds the camera and panel
 * manager, then a GameManager that receives its labels and panels. It then adds the pause, lose,
 * win, mana and new-enemy panels, whose buttons call GameManager, ShopController or the panel
 * itself. Enemies and Wizard follow, then the tower, ground and wall, each a set of GameObjects
 * placed in world units with their inspector values filled in. Skeleton and Shell build the enemy
 * and shell templates that the spawners and the tower hold. Tutorial runs Level, empties the
 * spawner's enemy kinds and adds three placed skeletons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // ---- scene 2: a level ----
        // The view is x -2.8..2.8, y -5..5. Skeletons come from y 4.5 down to the wall at y -3.5;
        // the wizard's touch area is x -1.5..1.5, y -4..1 (ShellSpawner.Update).

        static void Level()
        {
            // Sets up the same camera and PanelsManager as the other scenes, before any panel or
            // button is made.
            MainCamera();
            Panels();
            // Made first, so that its Start applies the level settings before the spawners start.
            var gm = Obj("GameManager").AddComponent<GameManager>();
            // The three HUD labels are children of the GameManager object, so they sit at its
            // origin.
            gm.TextViewHealth = Label("TextHealth", gm.gameObject);
            gm.TextViewMoney = Label("TextMoney", gm.gameObject);
            gm.TextViewMana = Label("TextMana", gm.gameObject);

            var message = Panel("PanelMessage");
            gm.MessagePanel = message;
            gm.TextMessage = Label("TextMessage", message);
            // Closing the panel before Continue means the panel is already hidden when play
            // resumes.
            Btn("ButtonMessageOk", message, () => { Close(message); gm.Continue(); });

            var pause = Panel("PanelPause");
            gm.QuestsInPauseMenu = QuestRows("Pause", pause);
            // With a null parent the pause button is a root object that stays active, so
            // Player.Click can find it at any time; the panels are created inactive.
            Btn("ButtonPause", null, () => { gm.Pause(); Show(pause); });
            Btn("ButtonContinue", pause, () => { Close(pause); gm.Continue(); });
            Btn("ButtonPauseRestart", pause, gm.RestartLevel);
            Btn("ButtonPauseMenu", pause, () => gm.LoadSceneBySplash("MainMenu"));

            var lose = Panel("PanelLose");
            gm.LosePanel = lose;
            gm.QuestsInLoseMenu = QuestRows("Lose", lose);
            Btn("ButtonLoseRestart", lose, gm.RestartLevel);
            Btn("ButtonLoseMenu", lose, () => gm.LoadSceneBySplash("MainMenu"));
            // This button lives on the pause panel but shows the lose panel, so it must come after
            // the `lose` local is declared for the lambda to capture it.
            Btn("ButtonPauseGiveUp", pause, () => { Close(pause); gm.UnpauseToLose(); Show(lose); });

            var win = Panel("PanelWin");
            gm.WinPanel = win;
            Label("TextWinTitle", win);
            // The win panel's quest rows go to its own WinPanelController; the pause and lose rows
            // go to the GameManager.
            win.AddComponent<WinPanelController>().Quests = QuestRows("Win", win);
            Btn("ButtonWinRestart", win, gm.RestartLevel);
            Btn("ButtonWinMenu", win, () => gm.LoadSceneBySplash("MainMenu"));

            var mana = Panel("PanelMana");
            gm.ManaPanel = mana;
            // A second ShopController, separate from the one in the main menu, so the mana panel
            // can read the gold bank and sell potions inside the level.
            var shop = Obj("ShopController").AddComponent<ShopController>();
            shop.TextViewGoldBank = Label("TextManaPanelGold", mana);
            Btn("ButtonManaAd", mana, gm.ViewAdsForMana);
            foreach (var potion in shop.ManaPotions)
            {
                // The price is copied into a local, so each button's lambda passes the value read
                // while the scene was built.
                int gold = potion.Gold;
                Btn("ButtonManaPotion" + gold, mana, () => shop.TryToBuyMana(gold));
            }
            // Every mana-panel button is a child of the inactive panel, so none of them is
            // clickable until the panel is shown.
            Btn("ButtonManaClose", mana, gm.CloseManaMessage);

            var card = Panel("PanelNewEnemy");
            // The card's image and labels are handed to NewEnemyPanelShowing, and the same card
            // object is passed to the enemy spawner below.
            var cardView = card.AddComponent<NewEnemyPanelShowing>();
            cardView.ImageEnemySprite = Picture("ImageNewEnemy", card);
            cardView.TextViewAboutEnemy = Label("TextNewEnemyName", card);
            cardView.TextViewEnemyHealth = Label("TextNewEnemyHealth", card);
            cardView.TextViewEnemyAttack = Label("TextNewEnemyAttack", card);
            cardView.TextViewEnemySpeed = Label("TextNewEnemySpeed", card);
            cardView.TextViewEnemyMoney = Label("TextNewEnemyMoney", card);
            cardView.TextViewEnemyArmor = Label("TextNewEnemyArmor", card);
            Btn("ButtonNewEnemyOk", card, () => { Close(card); gm.Continue(); });

            // Runs after the card exists, because Enemies hands the card to the spawner as its
            // new-enemy panel.
            Enemies(card);
            Wizard();

            // The tower stands at (2.4, -3.2), to the right of the wizard's touch area.
            var tower = Figure("Tower", null, 2.4f, -3.2f, "tower").gameObject.AddComponent<TowerAttack>();
            // TowerShell: mana 0, damage 1, restore 5, placed at (2.4, -2.8), which is 0.4 above
            // the tower, with speed 6 instead of the default 10.
            tower.ShellPrefab = Shell("TowerShell", 0, 1, 5, 2.4f, -2.8f, 6).gameObject;

            var ground = Obj("Ground").AddComponent<Ground>();
            ground.GroundSprites = new List<Sprite> { Art("ground_grass"), Art("ground_snow") };
            // Both ground strips are children of the Ground object at the origin, so their local
            // positions are world positions: the far strip at y 2.5, the near one at y -1.5.
            ground.GroundObjects = new List<GameObject>
            {
                Figure("GroundFar", ground.gameObject, 0, 2.5f, "ground").gameObject,
                Figure("GroundNear", ground.gameObject, 0, -1.5f, "ground").gameObject,
            };

            var wall = Figure("Wall", null, 0, -3.5f, "wall");
            // Enemies are meant to stop at this collider, and the tag lets code tell the wall
            // apart from other objects.
            wall.gameObject.tag = "Wall";
            // A box 6 wide and 0.4 tall centred at (0, -3.5) spans x -3..3 and y -3.7..-3.3, which
            // covers the whole view width of -2.8..2.8.
            wall.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(6, 0.4f);
            var look = wall.gameObject.AddComponent<WallCustomisation>();
            // Three wall looks are supplied, all applied to the one wall renderer listed below.
            look.UpgradeWallSprites = new List<Sprite> { Art("wall_wood"), Art("wall_stone"), Art("wall_fortress") };
            look.WallSpriteRenderers = new List<SpriteRenderer> { wall };
            // The two bridge pieces sit at x -1 and x 1 relative to the wall and start hidden.
            look.CastelWall3Bridge = Figure("CastleWall3Bridge", wall.gameObject, -1, 0, "bridge");
            look.CastelWall3Bridge.gameObject.SetActive(false);
            look.CastelWall1Bridge = Figure("CastleWall1Bridge", wall.gameObject, 1, 0, "bridge");
            look.CastelWall1Bridge.gameObject.SetActive(false);

            Obj("LightRender").AddComponent<UILineRenderer>();
        }

        static void Enemies(GameObject card)
        {
            var spawner = Obj("EnemySpawner").AddComponent<EnemySpawner>();
            // Enemies are parented under an object at y 4.5, the top of the skeletons' path.
            spawner.ParentForEnemy = Obj("Enemies", null, 0, 4.5f);
            // New enemies are placed between x -1.5 and 1.5, the same width as the wizard's touch
            // area.
            spawner.LeftX = -1.5f;
            spawner.RightX = 1.5f;
            spawner.TimeForSpawn = 4;
            spawner.NewEnemyPanel = card;
            // Both event lists start empty, so the spawner gets no scripted events from this
            // scene.
            spawner.SpawningEvents = new List<EnemySpawner.SpawningEvent>();
            spawner.UpSpawningEvents = new List<EnemySpawner.UpSpawningEvent>();

            // Arguments after the name are x, y, health, damage, money and speed. The armored
            // skeleton has 15 health, 10 damage, 15 money and moves at -0.4, with 30 armor.
            var armored = Skeleton("ArmoredSkeleton", 0, 0, 15, 10, 15, -0.4f);
            armored.Armor = 30;
            // The runner is the fastest at -0.8 and is the only kind set to drift sideways: 0.6
            // units, with 1.5 as its random-side timer.
            var runner = Skeleton("RunnerSkeleton", 0, 0, 5, 5, 10, -0.8f);
            runner.RandomSide = true;
            runner.SideRandomMove = 0.6f;
            runner.TimeForRandomSide = 1.5f;
            // The mage teleports along (1, -1, 0) and has 50 fire resistance.
            var mage = Skeleton("MageSkeleton", 0, 0, 10, 10, 20, -0.4f);
            mage.Teleportation = true;
            mage.TeleportationVector = new Vector3(1, -1, 0);
            mage.FireResistant = 50;
            // The ice skeleton is not in the spawn list; it is held on its own as
            // IceSkeletonPrefab.
            var ice = Skeleton("IceSkeleton", 0, 0, 10, 5, 15, -0.5f);
            ice.FreezeResistant = 100;

            spawner.SpawningEnemies = new List<EnemySpawner.SpawningEnemy>();
            // Four kinds in this order: the plain skeleton (created inline), armored, runner and
            // mage. Each is passed through Engine.Prefab and wrapped in a SpawningEnemy.
            foreach (var kind in new[] { Skeleton("Skeleton", 0, 0, 5, 5, 10, -0.5f), armored, runner, mage })
                spawner.SpawningEnemies.Add(new EnemySpawner.SpawningEnemy { EnemyPrefab = Engine.Prefab(kind.gameObject) });
            spawner.IceSkeletonPrefab = new EnemySpawner.SpawningEnemy { EnemyPrefab = Engine.Prefab(ice.gameObject) };
        }

        /// <summary>A skeleton with its health bar (a canvas child holding an Image).</summary>
        static Enemy Skeleton(string name, float x, float y, int health, int damage, int money, float speed)
        {
            // The spawner's kinds are built at (0, 0); only the tutorial passes real positions.
            var go = Obj(name, null, x, y);
            go.tag = "Enemy";
            var enemy = go.AddComponent<Enemy>();
            enemy.Health = health;
            enemy.Damage = damage;
            enemy.Money = money;
            enemy.ConstantDownSpeed = speed;
            go.AddComponent<SpriteRenderer>().sprite = Art(name);
            // Every skeleton has a circle collider of radius 0.4, an AudioSource, and a sprite
            // named after the skeleton.
            go.AddComponent<CircleCollider2D>().radius = 0.4f;
            go.AddComponent<AudioSource>();
            // The health bar canvas sits 0.6 above the skeleton and moves with it as its child.
            var canvas = Obj("HealthBarCanvas", go, 0, 0.6f);
            canvas.AddComponent<Canvas>();
            Picture("HealthBar", canvas);
            return enemy;
        }

        /// <summary>The wizard on the wall: the shell spawner, its five shells and the spell icons.</summary>
        static void Wizard()
        {
            // The spawner is at y -3, half a unit above the wall at -3.5. The wizard figure is at
            // -4.2, below the wall.
            var spawnerObject = Obj("ShellSpawner", null, 0, -3);
            spawnerObject.AddComponent<AudioSource>();
            var spawner = spawnerObject.AddComponent<ShellSpawner>();
            spawner.ParentForShell = Obj("Shells");

            // Arguments are mana, damage and restore time. The simple shell costs 5 mana, deals 5
            // damage and restores in 5.
            spawner.ShellForSpawnSimple = Shell("ShellSimple", 5, 5, 5).gameObject;
            // Each special shell adds area settings: freeze covers 1.5 for 3, and each upgrade
            // adds 0.5 to the duration.
            var freeze = Shell("ShellFreeze", 20, 2, 8);
            freeze.FreezeAreaSize = 1.5f;
            freeze.FreezeAreaDuration = 3;
            freeze.UpgradeFreezeAreaDuration = 0.5f;
            spawner.ShellForSpawnFreeze = freeze.gameObject;
            var fireball = Shell("ShellFireball", 30, 10, 10);
            fireball.DamageAreaSize = 1.5f;
            fireball.DamageAreaValue = 5;
            fireball.UpgradeDamageAreaValue = 2;
            spawner.ShellForSpawnFireball = fireball.gameObject;
            var poison = Shell("ShellPoison", 25, 2, 10);
            poison.PoisonAreaSize = 1.5f;
            poison.PoisonAreaDamage = 1;
            poison.PoisonAreaDuration = 3;
            poison.PoisonAreaSlowly = 0.5f;
            spawner.ShellForSpawnPoison = poison.gameObject;
            // The light shell is the most expensive at 40 mana. It has a damage count of 3 and a
            // damage percent of 0.8.
            var light = Shell("ShellLight", 40, 8, 12);
            light.LightMinionsDamageCount = 3;
            light.LightMinionDamagePercent = 0.8f;
            spawner.ShellForSpawnLight = light.gameObject;

            spawner.CircleRenderer = Figure("Circle", spawnerObject, 0, 0, "circle");
            spawner.CircleRendererBold = Figure("CircleBold", spawnerObject, 0, 0, "circle_bold");
            // Both circles start with alpha 0, so they are invisible, and Player's screen dump
            // skips them.
            spawner.CircleRenderer.color = spawner.CircleRendererBold.color = new Color(1, 1, 1, 0);
            var wizard = Figure("Wizard", null, 0, -4.2f, "wizard").gameObject;
            spawner.PlayerAnimator = wizard.AddComponent<Animator>();
            spawner.LineEffectAnimator = Obj("LineEffect", wizard).AddComponent<Animator>();

            // The count text and cooldown image are written straight into the spawner's fields
            // through the out parameters. The button looks up ShellSpawner.Singleton only when
            // clicked.
            spawner.FreezeObject = SpellIcon("Freeze", out spawner.TextViewForCurrentFreeze, out spawner.ImageForFreezeCoolDown,
                () => ShellSpawner.Singleton.InputForSpawnFreeze());
            spawner.FireballObject = SpellIcon("Fireball", out spawner.TextViewForCurrentFireBall, out spawner.ImageForFireballsCoolDown,
                () => ShellSpawner.Singleton.InputForSpawnFireball());
            spawner.PoisonObject = SpellIcon("Poison", out spawner.TextViewForCurrentPoison, out spawner.ImageForPoisonCoolDown,
                () => ShellSpawner.Singleton.InputForSpawnPoison());
            spawner.LightObject = SpellIcon("Light", out spawner.TextViewForCurrentLight, out spawner.ImageForLightCoolDown,
                () => ShellSpawner.Singleton.InputForSpawnLight());
        }

        /// <summary>A shell prefab; the spawner places it, the tower fires it from where it stands.</summary>
        static ShellSettings Shell(string name, int mana, float damage, float restore, float x = 0, float y = 0, float speed = 10)
        {
            // Tower shells pass a position and speed; the wizard's shells keep the defaults (0, 0)
            // and speed 10.
            var go = Obj(name, null, x, y);
            go.tag = "Shell";
            var controller = go.AddComponent<ShellController>();
            controller.ShootSpeed = speed;
            // Every shell gets the same following speed of 20, a MaxY of 1.5 and an upgrade damage
            // of 2.
            controller.FollowingSpeed = 20;
            controller.MaxY = 1.5f;
            controller.DeltaForVision = Vector3.zero;
            go.GetComponent<CircleCollider2D>().radius = 0.3f;
            go.AddComponent<SpriteRenderer>().sprite = Art(name);
            var settings = go.AddComponent<ShellSettings>();
            settings.Mana = mana;
            settings.Damage = damage;
            settings.UpgradeDamage = 2;
            settings.TimeForRestore = restore;
            Engine.Prefab(go);
            return settings;
        }

        /// <summary>A spell icon, hidden until ShellSpawner shows it: its button, charge count and cooldown.</summary>
        static GameObject SpellIcon(string spell, out Text count, out Image cooldown, Action press)
        {
            // For the spell "Freeze" this makes SpellFreeze holding ButtonFreeze, TextFreezeCount
            // and ImageFreezeCooldown.
            var icon = Obj("Spell" + spell);
            Btn("Button" + spell, icon, press);
            count = Label("Text" + spell + "Count", icon);
            cooldown = Picture("Image" + spell + "Cooldown", icon, "cooldown");
            // The whole icon is made inactive, so its button cannot be clicked until something
            // activates it.
            icon.SetActive(false);
            return icon;
        }

        // ---- scene 3: the tutorial, the level scene with its teacher and three skeletons ----

        static void Tutorial()
        {
            // The whole level is built first, so the tutorial has every level object as well as
            // its own.
            Level();
            // The tutorial's skeletons are its own three: its spawner has no enemy kinds to spawn.
            UnityEngine.Object.FindObjectOfType<EnemySpawner>().SpawningEnemies.Clear();
            var tutorial = Obj("TutorialManager").AddComponent<TutorialManager>();
            // The first skeleton stands alone at (0, 2.5) with 5 health. The second and last wait
            // at (-1, 4) and (1, 4) with 10 health, held still by frozen constraints.
            tutorial.FirstSkeleton = Skeleton("FirstSkeleton", 0, 2.5f, 5, 5, 5, -0.5f).gameObject;
            tutorial.SecondSkeleton = Skeleton("SecondSkeleton", -1, 4, 10, 5, 5, -0.5f).gameObject;
            tutorial.FinishSkeletons = Skeleton("LastSkeleton", 1, 4, 10, 5, 5, -0.5f).gameObject;
            tutorial.SecondSkeleton.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            tutorial.FinishSkeletons.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

            var panel = Panel("PanelTutorial");
            tutorial.MessagePanel = panel;
            tutorial.TextViewMessage = Label("TextTutorialMessage", panel);
            // Closes the tutorial panel before calling the tutorial manager's Continue, the same
            // order as the level's message panel.
            Btn("ButtonTutorialOk", panel, () => { Close(panel); tutorial.Continue(); });
        }
    }
}
