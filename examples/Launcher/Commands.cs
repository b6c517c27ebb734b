// The player's typed input for the game in src/: tap, click NAME, type NAME TEXT, key K, wait SECONDS,
// screen, quit. Each command runs, then a few frames are ticked so that its effects show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace Launcher
{
    public static class Commands
    {
        public const float Step = 1f / 30f;
        private const int FramesPerCommand = 5;

        /// <summary>
        /// Runs one typed line; false on quit.
        /// </summary>
        public static bool Run(string line, TextWriter output)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            output.WriteLine("> " + line.Trim());
            // As in the engine, an exception in the game's input handling is logged and the game goes on.
            try
            {
                switch (words[0])
                {
                    case "quit":
                        return false;
                    case "tap":
                        Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                        Input.SimulateMouseDown(centre);
                        Tick(2 * Step);
                        Input.SimulateMouseUp(centre);
                        break;
                    case "click":
                        Press(Find(words, output));
                        break;
                    case "type":
                        Find(words, output)?.GetComponent<TMP_InputField>().SimulateType(words.Length > 2 ? words[2] : "");
                        break;
                    case "key":
                        Input.SimulateKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                        break;
                    case "wait":
                        Tick(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "screen":
                        PrintScreen(output);
                        break;
                    default:
                        output.WriteLine("unknown command: " + words[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            Tick(FramesPerCommand * Step);
            return true;
        }

        /// <summary>
        /// Ticks frames of Step seconds until that much time has passed.
        /// </summary>
        public static void Tick(float seconds)
        {
            for (int i = 0; i < Math.Ceiling(seconds / Step - 0.001f); i++)
            {
                EngineLoop.Tick(Step);
            }
        }

        private static GameObject Find(string[] words, TextWriter output)
        {
            string name = words.Length > 1 ? words[1] : "";
            GameObject found = Enumerable.Reverse(EvdeRia.GameEntry.UI.GetAllLoadedUIForms())
                .SelectMany(form => form.gameObject.GetComponentsInChildren<Transform>())
                .Select(t => t.gameObject).FirstOrDefault(go => go.name == name && go.activeInHierarchy);
            if (found == null)
            {
                output.WriteLine("not found: " + name);
            }
            return found;
        }

        private static void Press(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                button.Click();
                return;
            }
            PointerEventData data = new PointerEventData(EventSystem.current) { position = go.transform.position };
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>
        /// Prints the splash while it is shown, then each open form with the visible texts, slider
        /// values and images (the texture an Image's sprite shows, and how full a partly filled one is) under it, one per line with the object's name.
        /// </summary>
        private static void PrintScreen(TextWriter output)
        {
            if (LaunchScene.Splash != null)
            {
                PrintTexts("splash", LaunchScene.Splash, output);
            }
            foreach (UIForm form in EvdeRia.GameEntry.UI.GetAllLoadedUIForms())
            {
                PrintTexts("form " + form.gameObject.name, form.gameObject, output);
            }
        }

        private static void PrintTexts(string title, GameObject root, TextWriter output)
        {
            output.WriteLine(title);
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                TMP_Text tmp = t.GetComponent<TMP_Text>();
                Text text = t.GetComponent<Text>();
                Slider slider = t.GetComponent<Slider>();
                Image image = t.GetComponent<Image>();
                if (image != null && image.sprite != null)
                {
                    output.WriteLine("  " + t.name + ": [" + image.sprite.texture.name + "]");
                }
                if (image != null && image.fillAmount < 1f)
                {
                    output.WriteLine("  " + t.name + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                }
                if (tmp != null && !string.IsNullOrEmpty(tmp.text))
                {
                    output.WriteLine("  " + t.name + ": " + tmp.text);
                }
                if (text != null && !string.IsNullOrEmpty(text.text))
                {
                    output.WriteLine("  " + t.name + ": " + text.text);
                }
                if (slider != null)
                {
                    output.WriteLine("  " + t.name + ": " + slider.value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
