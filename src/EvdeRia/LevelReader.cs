/*
 * Sets up a loaded level scene. init reactivates every root object, refreshes the main camera and
 * creates the single LevelReader if none exists. Awake then caches the camera follower, the light,
 * the spline and the END transform, and attaches gameplay components to named groups of scene
 * objects. Other components read LevelReader.instance; for example, NPCComp.Awake takes its
 * CurvySpline from it, so this instance has to exist before they wake. When GameEntry.Procedure
 * tests false, Awake stops after setting instance and none of this scene wiring happens.
 */
using System;
using DG.Tweening;
using FluffyUnderware.Curvy;
using GameFramework.Event;
using Lean.Touch;
using RayFire;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

namespace EvdeRia
{
    public class LevelReader : MonoBehaviour
    {
        public static LevelReader instance;
        /// <summary>
        /// Stays null when Awake returns early or no object named Background exists, which is why
        /// ActiveBackground checks it.
        /// </summary>
        private GameObject Background;
        public CurvySpline CurvySpline;
        
        public Transform EndPoint;

        public CameraFollower CameraFollower;
        public Transform LightTransform;
        
        /// <summary>
        /// Root objects are activated first so that the GameObject.Find and tag lookups in Awake
        /// can see them, since those lookups skip inactive objects.
        /// </summary>
        public static void init()
        {
			foreach (var go in SceneManager.GetActiveScene().GetRootGameObjects())
			{
				go.SetActive(true);
			}

			GameEntry.Scene.RefreshMainCamera();

			if (instance == null)
            {
                // A new GameObject is active, so AddComponent runs Awake at once and its wiring
                // happens before init returns.
                GameObject go = new GameObject("LevelReader");
                go.AddComponent<LevelReader>();
            }
        }
        
        private void Awake()
        {
			// Set before anything else because components attached below may run their Awake
			// during those calls.
			instance = this;
			if(!GameEntry.Procedure)
				return;
			
			CameraFollower = GameObject.FindWithTag("CameraFollower").GetOrAddComponent<CameraFollower>();
			LightTransform = GameObject.Find("Light").transform;
			

			Game.GetInstance().LoadGameBackGround();

			GameEntry.Event.Subscribe(PlayerEventData.EventId, OnPlayerEvent);
			
			// Assigned before the Steps are wired, because SceneStageStep adds NPCComp objects
			// whose Awake reads LevelReader.instance.CurvySpline.
			CurvySpline = GameObject.FindGameObjectWithTag("CurvySpline").GetComponentInChildren<CurvySpline>();
			CurvySpline.Refresh();

			var end = GameObject.Find("END");
			EndPoint = end.transform;
			Utils.AddComponentToGrounpGoInScene<SceneStageStep>("Steps", end);
			Utils.AddComponentToGrounpGoInScene<FXListComp>("FX", end);
			Utils.AddComponentToSingleGoInScene<SceneEndLine>("EndLine", end);
			Utils.AddComponentToSingleGoInScene<SceneStageLine>("StageLine", end);
			// The A/B test toggles EndBag, and its bags get SceneBagComp only when the test is on.
			var endbag = end.transform.Find("EndBag");
			if (GameEntry.GameData.ABTest_EndBag())
			{
				endbag.gameObject.SetActive(true);
				Utils.AddComponentToGrounpGoInScene<SceneBagComp>("EndBag", end);
			}
			else
			{
				endbag.gameObject.SetActive(false);
			}
			
			Utils.AddComponentToGrounpGoInScene<SceneTrashComp>("Trash", null);
			Utils.AddComponentToGrounpGoInScene<SceneTrash2Comp>("Trash2", null);
			Utils.AddComponentToGrounpGoInScene<SceneWardrobeComp>("Wardrobe", null);
			Utils.AddComponentToGrounpGoInScene<ObstacleGrassDoor>("MoveDoor", null);
			Utils.AddComponentToGrounpGoInScene<SceneMudComp>("Mud", null);
			Utils.AddComponentToGrounpGoInScene<SceneBagComp>("Bag", null);
			Utils.AddComponentToGrounpGoInScene<SceneBag3Comp>("Bag3", null);
			Utils.AddComponentToGrounpGoInScene<SceneReplaceBag>("Replace",null);
			Utils.AddComponentToGrounpGoInScene<LuckyDoorComp>("Door",null);
			Utils.AddComponentToGrounpGoInScene<PassageWayComp>("Passageway",null);
			Utils.AddComponentToGrounpGoInScene<SceneElectricFun>("ElectricFan", null);
			Utils.AddComponentToGrounpGoInScene<SceneStairs>("Stairs", null);
			Utils.AddComponentToGrounpGoInScene<DynamicStairsGroup>("DynamicStairs", null);
			
			Utils.AddComponentToGrounpGoInScene<PathSelectParentComp>("PathSelect", null);
			Utils.AddComponentToGrounpGoInScene<CryingGirlsComp>("CryingGirls", null);
			Utils.AddComponentToGrounpGoInScene<ThiefsIdleComp>("ThiefsIdle", null);
			Utils.AddComponentToGrounpGoInScene<ThiefsMoveComp>("ThiefsMoveX", null);
			Utils.AddComponentToGrounpGoInScene<CameraManComp>("CameraMan", null);
			Utils.AddComponentToGrounpGoInScene<SceneBridgeComp>("Woodens", null);
			Utils.AddComponentToGrounpGoInScene<SceneFlag>("Flags", null);

			Background = GameObject.Find("Background");
			
			var choice1 = GameObject.Find("Choice1");
			Utils.AddComponentToSingleGoInScene<SceneChoiceForceToCenter>("ForceToCenter", choice1);
			Utils.AddComponentToSingleGoInScene<SceneChoicePosePoint>("PosePoint", choice1);	
		}

		public void ActiveBackground(bool active)
		{
			if (Background != null)
			{
				Background.SetActive(active);
			}
			
		}
		
        private void OnPlayerEvent(object sender, GameEventArgs e)
        {
	        var playerEventData = (PlayerEventData) e;
	        
        }

        private void OnDisable()
        {
            GameEntry.Event.Unsubscribe(PlayerEventData.EventId, OnPlayerEvent);
        }
    }
}
