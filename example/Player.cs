using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The player's side of the engine: starts the game at scene 0 and turns each action line into
    /// input and frames. Positions are world units; the camera turns them into screen points.
    /// </summary>
    public static class Player
    {
        const string Usage = "wait SECONDS | click NAME | press X Y | drag X Y | release | key escape | screen | quit";
        static Vector3 _pointer;

        /// <summary>Starts afresh at scene 0, with progress kept in prefsFile (null: in memory).</summary>
        public static void Start(string prefsFile)
        {
            Scenes.Register();
            Engine.Reset();
            if (prefsFile != null)
                PlayerPrefs.FilePath = prefsFile;
            _pointer = Vector3.zero;
            Engine.LoadScene(0);
        }

        /// <summary>Does one action line; false once the game should stop (quit, or the app quitted).</summary>
        public static bool Do(string line)
        {
            var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            float x = 0, y = 0;
            bool ok = words[0] switch
            {
                "wait" => words.Length == 2 && Number(words[1], out x),
                "press" or "drag" => words.Length == 3 && Number(words[1], out x) && Number(words[2], out y),
                "click" => words.Length == 2,
                "key" => words.Length == 2 && words[1] == "escape",
                "release" or "screen" or "quit" => words.Length == 1,
                _ => false,
            };
            Console.WriteLine("> " + string.Join(" ", words));
            if (!ok)
            {
                Console.WriteLine("? " + Usage);
                return true;
            }

            switch (words[0])
            {
                case "wait":
                    Engine.Wait(x);
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "press":
                case "drag":
                    _pointer = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
                    Input.SetMouse(_pointer, true);
                    Engine.Frame();
                    break;
                case "release":
                    Input.SetMouse(_pointer, false);
                    Engine.Frame();
                    break;
                case "key":
                    Input.PressKey(KeyCode.Escape);
                    Engine.Frame();
                    break;
                case "screen":
                    PrintScreen();
                    break;
                case "quit":
                    return false;
            }
            return !Engine.Quitted;
        }

        static bool Number(string word, out float value)
        {
            return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>Clicks the active, interactable button of that name, then runs a frame.</summary>
        static void Click(string name)
        {
            var button = Engine.SceneObjects
                .Where(go => go.name == name && go.activeInHierarchy)
                .Select(go => go.GetComponent<Button>())
                .FirstOrDefault(b => b != null && b.interactable);
            if (button == null)
            {
                Console.WriteLine("no active button " + name);
                return;
            }
            button.onClick.Invoke();
            Engine.Frame();
        }

        /// <summary>
        /// Prints what is on the screen: texts as "name: text", sprites in the world as
        /// "name (x, y) sprite", UI pictures as "name [sprite]", then the buttons one can click.
        /// </summary>
        static void PrintScreen()
        {
            Console.WriteLine("== " + Application.loadedLevelName + " ==");
            var buttons = new List<string>();
            foreach (var go in Engine.SceneObjects.ToList())
            {
                if (!go.activeInHierarchy)
                    continue;
                var text = go.GetComponent<Text>();
                if (text != null && !string.IsNullOrEmpty(text.text))
                    Console.WriteLine(go.name + ": " + text.text);
                var mesh = go.GetComponent<TextMesh>();
                if (mesh != null && !string.IsNullOrEmpty(mesh.text))
                    Console.WriteLine(go.name + ": " + mesh.text);
                var sprite = go.GetComponent<SpriteRenderer>();
                if (sprite != null && sprite.color.a > 0)
                    Console.WriteLine(go.name + " (" + N(go.transform.position.x) + ", " + N(go.transform.position.y) + ")"
                                      + (sprite.sprite != null ? " " + sprite.sprite.name : ""));
                var image = go.GetComponent<Image>();
                if (image != null && image.enabled && image.sprite != null)
                    Console.WriteLine(go.name + " [" + image.sprite.name + "]");
                var button = go.GetComponent<Button>();
                if (button != null && button.interactable)
                    buttons.Add(go.name);
            }
            Console.WriteLine("buttons: " + string.Join(", ", buttons));
        }

        static string N(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
