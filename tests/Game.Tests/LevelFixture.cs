// Test helper: the objects a level scene holds, built in code (level scenes are engine assets and are not
// written), registered for every level scene name so the game's scene load succeeds; and the engine's part of
// trigger contacts (OnTriggerEnter/Exit sent to the scripts of both objects).
//
// The track is a straight spline along +z from 0 to TrackLength. Under END (at EndZ): StageLine, EndLine,
// Steps/Step1..Step5 (each with EnterTrigger and StopTrigger), FX, EndBag. Choice1 (ForceToCenter, PosePoint)
// sits at ChoiceZ, off to the side (x = 50) unless a test moves it onto the track.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using EvdeRia;
using Launcher;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public static class LevelFixture
    {
        public const float TrackLength = 100f;
        public const float EndZ = 60f;
        public const float ChoiceZ = 30f;
        public const int StepCount = 5;

        /// <summary>
        /// Optional: called after the level's own objects are built, on every load of a level scene, to add
        /// pieces (see AddGroup). StartLevel sets it.
        /// </summary>
        public static Action Pieces;

        public static string DataFolder { get; private set; }

        // Triggers the player has entered (RunTo touches each once).
        private static readonly HashSet<Collider> s_Touched = new HashSet<Collider>();

        /// <summary>
        /// Registers the builder for Level1..Level25 (the scene names of the level table and of "Level{n}").
        /// </summary>
        public static void Register()
        {
            for (int level = 1; level <= 25; level++)
            {
                SceneManager.RegisterScene("Level" + level, Build);
            }
        }

        /// <summary>
        /// Builds one level's objects in the scene being loaded.
        /// </summary>
        public static void Build()
        {
            GameObject follower = new GameObject("CameraFollower") { tag = "CameraFollower" };
            Child(Child(follower, "Arm", Vector3.zero), "CameraPoint", Vector3.zero);
            new GameObject("Light");
            new GameObject("Background");

            GameObject spline = new GameObject("CurvySpline") { tag = "CurvySpline" };
            spline.AddComponent<FluffyUnderware.Curvy.CurvySpline>();
            for (int i = 0; i <= 4; i++)
            {
                Child(spline, "CP" + i, new Vector3(0, 0, TrackLength * i / 4));
            }

            GameObject end = new GameObject("END");
            end.transform.position = new Vector3(0, 0, EndZ);
            Trigger(end, "StageLine", 0f);
            Trigger(end, "EndLine", 10f);
            GameObject steps = Child(end, "Steps", Vector3.zero);
            for (int level = 1; level <= StepCount; level++)
            {
                GameObject step = Child(steps, "Step" + level, new Vector3(0, 0, 10f + 4f * level));
                Trigger(step, "EnterTrigger", 0f);
                Trigger(step, "StopTrigger", 2f);
            }
            AddPart(Trigger(end, "FX", 10f), "Confetti");
            AddPart(Trigger(Child(end, "EndBag", new Vector3(0, 0, 5f)), "EndBag1", 0f), "Mesh", 0f, typeof(MeshRenderer));

            GameObject choice = new GameObject("Choice1");
            choice.transform.position = new Vector3(50f, 0, ChoiceZ);
            Trigger(choice, "ForceToCenter", 0f);
            Trigger(choice, "PosePoint", 5f);

            Pieces?.Invoke();
        }

        /// <summary>
        /// Adds a named group object (a root object, as LevelReader finds groups by name) with one child piece
        /// (with a collider) per name, at distance z along the track and sideways x.
        /// </summary>
        public static GameObject[] AddGroup(string groupName, float z, float x, params string[] childNames)
        {
            GameObject group = GameObject.Find(groupName) ?? new GameObject(groupName);
            return childNames.Select(name => Trigger(group, name, 0f, new Vector3(x, 0, z))).ToArray();
        }

        /// <summary>
        /// Starts the game as the launcher does with the level scenes registered, and ticks until the level is
        /// loaded, its player shown and home open. pieces (optional) adds pieces to each level scene built.
        /// Returns the player.
        /// </summary>
        public static MyPlayerEntity StartLevel(Action pieces = null, string dataFolder = null)
        {
            Pieces = pieces;
            EngineLoop.Reset();
            UnityGameFramework.Runtime.GameEntry.Shutdown();
            Register();
            s_Touched.Clear();
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            LaunchScene.Build(DataFolder);
            Assert.True(TickUntil(() => GameHarness.IsOpen("HomeForm") && Player != null && EvdeRia.Game.instance.CurrentGame.State == GameState.Loaded, 20f),
                "the level did not load with its player");
            return Player;
        }

        public static MyPlayerEntity Player
        {
            get { return EvdeRia.Game.instance == null || EvdeRia.Game.instance.CurrentGame == null ? null : EvdeRia.Game.instance.CurrentGame.Player; }
        }

        /// <summary>
        /// Ticks frames until the condition holds or the seconds are up; true if it holds.
        /// </summary>
        public static bool TickUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds; t += Commands.Step)
            {
                if (condition())
                {
                    return true;
                }
                EngineLoop.Tick(Commands.Step);
            }
            return condition();
        }

        /// <summary>
        /// Ticks until the player has run to the track distance z (see RunUntil).
        /// </summary>
        public static bool RunTo(float z, float seconds = 60f)
        {
            return RunUntil(() => Player == null || Player.transform.position.z >= z, seconds);
        }

        /// <summary>
        /// Ticks until the condition holds (or the seconds are up), touching on the way every untouched trigger of
        /// the level whose z the player passes within 1.5 sideways, as the engine's physics would.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, float seconds = 60f)
        {
            return TickUntil(() =>
            {
                if (Player != null)
                {
                    Vector3 p = Player.transform.position;
                    foreach (BoxCollider trigger in SceneManager.GetActiveScene().GetRootGameObjects()
                        .SelectMany(go => go.GetComponentsInChildren<BoxCollider>()).Where(c => c.enabled && !s_Touched.Contains(c)).ToArray())
                    {
                        Vector3 q = trigger.transform.position;
                        if (Player != null && q.z <= p.z && Math.Abs(q.x - p.x) <= 1.5f && trigger.gameObject.activeInHierarchy)
                        {
                            Touch(trigger.gameObject);
                        }
                    }
                }
                return condition();
            }, seconds);
        }

        /// <summary>
        /// Delivers one trigger contact between the player and a piece: OnTriggerEnter (or OnTriggerExit) to the
        /// player's scripts with the piece's collider and to the piece's scripts with the player's collider.
        /// </summary>
        public static void Touch(GameObject piece, bool exit = false)
        {
            string message = exit ? "OnTriggerExit" : "OnTriggerEnter";
            Collider pieceCollider = piece.GetComponent<Collider>() ?? piece.AddComponent<BoxCollider>();
            Collider playerCollider = Player.GetComponent<Collider>();
            if (!exit)
            {
                s_Touched.Add(pieceCollider);
            }
            Send(Player.gameObject, message, pieceCollider);
            Send(piece, message, playerCollider);
        }

        private static void Send(GameObject go, string message, Collider other)
        {
            foreach (MonoBehaviour behaviour in go.GetComponentsInChildren<MonoBehaviour>(true).Where(b => b.gameObject == go))
            {
                for (Type type = behaviour.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, new[] { typeof(Collider) }, null);
                    if (method != null)
                    {
                        method.Invoke(behaviour, new object[] { other });
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a child object (at a local position along z) with the given components, e.g. a piece's mesh.
        /// </summary>
        public static GameObject AddPart(GameObject parent, string name, float localZ = 0f, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(0, 0, localZ);
            return go;
        }

        private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
        {
            GameObject go = AddPart(parent, name);
            go.transform.localPosition = localPosition;
            return go;
        }

        private static GameObject Trigger(GameObject parent, string name, float localZ, Vector3? worldPosition = null)
        {
            GameObject go = Child(parent, name, new Vector3(0, 0, localZ));
            if (worldPosition.HasValue)
            {
                go.transform.position = worldPosition.Value;
            }
            go.AddComponent<BoxCollider>();
            return go;
        }
    }
}
