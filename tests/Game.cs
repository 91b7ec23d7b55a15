using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using Assets.Scripts.Core.InternalControllers;
using Example;
using UM;
using UnionAssets.FLE;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the program does, at scene 0 with the example's scenes, as if the process
    /// were new: the scripts' and plugins' static state back to its start, progress in memory.
    /// </summary>
    public static class Game
    {
        static StringWriter _output = new StringWriter();
        static readonly List<KeyValuePair<FieldInfo, object>> _statics = new List<KeyValuePair<FieldInfo, object>>();

        /// <summary>
        /// Keeps the start values of the scripts' and plugins' static fields, read before any test
        /// runs, so that each start begins from them.
        /// </summary>
        [ModuleInitializer]
        internal static void KeepStatics()
        {
            foreach (var type in typeof(GameManager).Assembly.GetTypes().Concat(typeof(MoPub).Assembly.GetTypes())
                .Concat(new[] { typeof(UM_InAppPurchaseManager), typeof(UM_GameServiceManager), typeof(UM_NotificationController) }
                    .Select(t => typeof(SA_Singleton<>).MakeGenericType(t))))
            {
                if (type.IsGenericTypeDefinition)
                {
                    continue;
                }
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        _statics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                    }
                }
            }
        }

        /// <summary>What the game and the plugins printed since the start.</summary>
        public static string Output { get { return _output.ToString(); } }

        /// <summary>A first start on a new device; with tutorialDone the tutorial was played before.</summary>
        public static void Start(bool tutorialDone = true)
        {
            PlayerPrefs.FilePath = null;
            PlayerPrefs.DeleteAll();
            if (tutorialDone)
            {
                PrefabController.SetTutorialCompleate(true);
            }
            Restart();
        }

        /// <summary>The next start of the program: progress kept, everything else new.</summary>
        public static void Restart()
        {
            foreach (var start in _statics)
            {
                var list = start.Value as System.Collections.IList;
                start.Key.SetValue(null, list == null ? start.Value : Activator.CreateInstance(list.GetType(), list));
            }
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            _output = new StringWriter();
            Console.SetOut(_output);
            Player.Start(null);
        }

        /// <summary>Plays the player's actions, one a line, as the program reads them.</summary>
        public static void Do(params string[] lines)
        {
            foreach (var line in lines)
            {
                Player.Do(line);
            }
        }

        /// <summary>An object of the scene that is active, by name.</summary>
        public static GameObject Find(string name)
        {
            return GameObject.Find(name);
        }

        /// <summary>The text shown by an active object of that name, or null.</summary>
        public static string Text(string name)
        {
            var go = Find(name);
            return go == null ? null : go.GetComponent<Text>().text;
        }

        /// <summary>A swipe from the wizard's area toward a world point.</summary>
        public static void Swipe(float x, float y)
        {
            Do("press 0 -2", "drag " + F(x / 2) + " " + F((y - 2) / 2), "drag " + F(x) + " " + F(y), "release", "wait 0.1");
        }

        /// <summary>A swipe at the first living enemy, or at the object of that name.</summary>
        public static void Hit(string name = null)
        {
            var target = name == null ? UnityEngine.Object.FindObjectsOfType<Enemy>().First(e => e.Health > 0).gameObject : Find(name);
            Swipe(target.transform.position.x, target.transform.position.y);
            Do("wait 0.6");
        }

        /// <summary>From the menu: picks the day and opens it through the loading scene; the start message is shown.</summary>
        public static void Open(int day)
        {
            Do("click ButtonLevel" + day, "click ButtonStartLevel", "wait 1");
        }

        /// <summary>From the menu: day 1 opened, its first skeleton's card closed, both skeletons shot; the win panel is up.</summary>
        public static void WinDay1(Action beforeLastHit = null)
        {
            Open(1);
            Do("click ButtonMessageOk", "wait 4", "click ButtonNewEnemyOk");
            Hit();
            Do("wait 3");
            beforeLastHit?.Invoke();
            Hit();
            Do("wait 1.5");
        }

        static string F(float value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
