/*
 * Drives the game without a screen, from a text script. It registers every scene and loads the one
 * named on the command line, or Loading if none is given. Each line of standard input then goes to
 * Run, which turns it into EngineHost calls (running frames, holding an axis, pressing a button,
 * clicking), a PlayerPrefs write or a SendMessage call. A bad command prints its error and the
 * loop goes on. When input ends, Show prints the state of the scene.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Loads the scene named by the argument on the engine stand-in, reads commands from standard
    /// input, one a line, and at the end shows what the scene shows.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Both the default culture for new threads and the culture of this thread are set.
            // Parsing and the "0.00" and vector output then always use a dot as the decimal
            // separator, whatever the machine's locale.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // Scenes must be registered before the first load, because the engine's LoadScene
            // looks up the builder by name and only logs an error for a name it doesn't know.
            Scenes.Register();
            EngineHost.LoadScene(args.Length > 0 ? args[0] : "Loading");

            string line;
            // Reads until the end of input, where ReadLine gives null.
            while ((line = Console.ReadLine()) != null)
            {
                // Runs of spaces collapse, so a blank or all-space line gives no words and is
                // skipped silently.
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 0)
                {
                    string error = Run(words);
                    if (error != null)
                    {
                        Console.WriteLine("bad command '" + line + "': " + error);
                    }
                }
            }
            Show();
        }

        /// <summary>Runs one command; returns what is wrong with it, or null.</summary>
        static string Run(string[] words)
        {
            float x, y;
            int count;
            switch (words[0])
            {
                case "frames":
                    // Zero frames is accepted and does nothing; a negative or non-numeric count is
                    // rejected.
                    if (words.Length != 2 || !int.TryParse(words[1], out count) || count < 0)
                    {
                        return "frames takes a number of frames";
                    }
                    EngineHost.Frames(count);
                    return null;
                case "pref":
                    if (words.Length != 3)
                    {
                        return "pref takes a key and a value";
                    }
                    // The value is stored as an int when it parses as one, otherwise as a string:
                    // "pref gold 250" stores an int, "pref gold 2.5" stores a string.
                    if (int.TryParse(words[2], out count))
                    {
                        PlayerPrefs.SetInt(words[1], count);
                    }
                    else
                    {
                        PlayerPrefs.SetString(words[1], words[2]);
                    }
                    return null;
                case "axis":
                    if (words.Length != 3 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                    {
                        return "axis takes a name and a number";
                    }
                    // The axis keeps this value through all later frames until another axis
                    // command changes it.
                    EngineHost.SetAxis(words[1], x);
                    return null;
                case "button":
                    if (words.Length != 2)
                    {
                        return "button takes a name";
                    }
                    EngineHost.PressButton(words[1]);
                    // The engine clears pressed buttons at the end of each frame, so a press lasts
                    // only one frame; one frame is run here so scripts see it.
                    EngineHost.Frames(1);
                    return null;
                case "click":
                    if (words.Length != 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                        || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                    {
                        return "click takes a screen x and y";
                    }
                    EngineHost.Click(x, y);
                    // The mouse-down flag is also cleared when a frame ends, so the click is
                    // consumed by this single frame.
                    EngineHost.Frames(1);
                    return null;
                case "send":
                    if (words.Length < 3 || words.Length > 4)
                    {
                        return "send takes an object, a method and an optional argument";
                    }
                    // GameObject.Find looks only at active objects, so an object inside a
                    // deactivated level cannot be a target.
                    GameObject target = GameObject.Find(words[1]);
                    if (target == null)
                    {
                        return "no active object named " + words[1];
                    }
                    object argument = null;
                    if (words.Length == 4)
                    {
                        // The argument is resolved in this order: an active object with that name,
                        // then an int, then the raw word. In "send Player Hit 5", the object named
                        // 5 is passed if one is active, otherwise the number 5.
                        GameObject named = GameObject.Find(words[3]);
                        argument = named != null ? named : int.TryParse(words[3], out count) ? (object)count : words[3];
                    }
                    // No frame is run here, so an effect that waits for Update shows up only after
                    // a later frames command.
                    target.SendMessage(words[2], argument);
                    return null;
                case "show":
                    if (words.Length != 1)
                    {
                        return "show takes nothing";
                    }
                    Show();
                    return null;
                default:
                    return "unknown command";
            }
        }

        /// <summary>Prints the loaded scene, its labels, buttons and UI sprites, where its sprites stand, and its lines' ends.</summary>
        static void Show()
        {
            Console.WriteLine("scene: " + Application.loadedLevelName);
            foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
            {
                Console.WriteLine("label " + Path(label.transform) + ": " + label.text);
            }
            foreach (UnityEngine.UI.Text text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
            {
                Console.WriteLine("text " + Path(text.transform) + ": " + text.text);
            }
            foreach (UnityEngine.UI.Slider slider in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Slider>())
            {
                Console.WriteLine("slider " + Path(slider.transform) + ": " + slider.value.ToString("0.00"));
            }
            foreach (UnityEngine.UI.Image image in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Image>())
            {
                Console.WriteLine("image " + Path(image.transform) + ": fill " + image.fillAmount.ToString("0.00"));
            }
            foreach (UIButton button in UnityEngine.Object.FindObjectsOfType<UIButton>())
            {
                Console.WriteLine("button " + Path(button.transform) + ": " + (button.isEnabled ? "enabled" : "disabled"));
            }
            foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType<UISprite>())
            {
                // The colour is printed as "white" only when it equals Color.white exactly;
                // otherwise Color's own text form is used.
                Console.WriteLine("ui sprite " + Path(sprite.transform) + ": " + (sprite.color.Equals(Color.white) ? "white" : sprite.color.ToString()));
            }
            // Only enabled sprite renderers and lines are listed. Sprites are printed by name
            // rather than by path, and the cast to Vector2 drops z.
            foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.enabled))
            {
                Console.WriteLine("sprite " + sprite.name + " at " + ((Vector2)sprite.transform.position));
            }
            foreach (LineRenderer line in UnityEngine.Object.FindObjectsOfType<LineRenderer>().Where(l => l.enabled))
            {
                Console.WriteLine("line " + Path(line.transform) + ": " + ((Vector2)line.GetPosition(0)) + " to " + ((Vector2)line.GetPosition(1)));
            }
        }

        static string Path(Transform t)
        {
            // Builds the path from the root down, e.g. StoreUI/GoldLabel for the label under
            // StoreUI.
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }
    }
}
