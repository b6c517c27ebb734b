// Test helper: starts the game the way the launcher does, on a fresh engine, framework and data folder,
// and runs the launcher's typed commands against it.
using System;
using System.IO;
using System.Linq;
using Launcher;
using UnityEngine;
using UnityGameFramework.Runtime;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class GameHarness
    {
        public static string DataFolder { get; private set; }

        /// <summary>
        /// What `screen` printed right after the launch scene's first frame.
        /// </summary>
        public static string FirstScreen { get; private set; }

        /// <summary>
        /// Builds the launch scene in a new (or the given) data folder and ticks until the home form is open.
        /// </summary>
        public static void Start(string dataFolder = null)
        {
            EngineLoop.Reset();
            UnityGameFramework.Runtime.GameEntry.Shutdown();
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            LaunchScene.Build(DataFolder);
            EngineLoop.Tick(Commands.Step);
            FirstScreen = Run("screen");
            for (int i = 0; i < 300 && !IsOpen("HomeForm"); i++)
            {
                EngineLoop.Tick(Commands.Step);
            }
            Assert.True(IsOpen("HomeForm"), "the home form did not open");
        }

        /// <summary>
        /// Runs typed launcher lines and returns what they printed.
        /// </summary>
        public static string Run(params string[] lines)
        {
            StringWriter output = new StringWriter();
            foreach (string line in lines)
            {
                Commands.Run(line, output);
            }
            return output.ToString();
        }

        public static bool IsOpen(string formName)
        {
            return EvdeRia.GameEntry.UI != null
                && EvdeRia.GameEntry.UI.GetAllLoadedUIForms().Any(form => form.gameObject.name.StartsWith(formName));
        }

        public static T Form<T>() where T : Component
        {
            return EvdeRia.GameEntry.UI.GetAllLoadedUIForms().Select(form => form.gameObject.GetComponent<T>()).First(logic => logic != null);
        }
    }
}
