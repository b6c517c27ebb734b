/*
 * Holds game data for the current round, for this launch and for the current scene, plus A/B test
 * switches that are either fixed or read from remote config. Prepare subscribes to user data
 * changes and loads the texture for the selected shopping bag. Every later change reloads it, and
 * each finished load stores the texture and fires SceneReplaceBagEvent. Clear resets the round
 * values and leaves TotalGameCount alone.
 */
using System;
using GameFramework.Event;
using GameFramework.Resource;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class GameDataNodeComponent : GameFrameworkComponent
    {
        [Header("--------当局关卡相关--------")]
        public int PlayerDiamondThisTime;
        /// <summary>
        /// World-space target that DiamondHudItem tweens its icon towards.
        /// </summary>
        public Vector3 DiamondsPos;
        
        public int PlayerFloorCountThisTime = -1;

        [Header("--------当次启动相关--------")]
        [Space(20)]
        public int TotalGameCount;

        [Header("--------场景相关--------")]
        [Space(20)]
        public Texture CurrentSceneBagTex;

        public void Prepare()
        {
            GameEntry.Event.Subscribe(UserDataChangedEvent.EventId, OnUserDataChangedEvent);
            LoadSelectedBagTex();
        }

        void OnUserDataChangedEvent(object sender, GameEventArgs e)
        {
            LoadSelectedBagTex();
        }

        /// <summary>
        /// 增加当前关卡相关变量
        /// </summary>
        public void AddPlayerDiamondThisTime(int count = 1)
        {
            PlayerDiamondThisTime += count;
        }

        public void SetPlayerFloorCountThisTime(int floor)
        {
            // Values of zero or below are clamped to 1, so -3 and 0 both store 1; -1 comes only
            // from the initial value and Clear.
            if (floor <= 0)
            {
                floor = 1;
            }

            PlayerFloorCountThisTime = floor;
        }

        public void SetDiamondsTargetPos(Vector3 _pos)
        {
            DiamondsPos = _pos;
        }

        public void AddTotalGameCount(int count)
        {
            TotalGameCount += count;
        }

        public void LoadSelectedBagTex()
        {
            // The selected id is offset into a texture name: id 2000 gives "Bag1" and id 2003
            // gives "Bag4".
            int index = GameEntry.User.GetSelectedShoppingBagIdOrDefault() - 2000 + 1;
            string textureName = "Bag" + index;

            GameFramework.Resource.LoadAssetSuccessCallback successCallback = (assetName, asset, duration, userData) =>
            {
                // The as cast leaves CurrentSceneBagTex null if the loaded asset is not a Texture,
                // and the event still fires with that value.
                CurrentSceneBagTex = asset as Texture;
                GameEntry.Event.Fire(this,new SceneReplaceBagEvent(CurrentSceneBagTex));
            };

            LoadTexture(AssetUtility.GetBagTexAsset(textureName), new LoadAssetCallbacks(successCallback));
        }

        public void LoadTexture(string path, LoadAssetCallbacks loadAssetCallbacks)
        {
            GameEntry.Resource.LoadAsset(path,  loadAssetCallbacks);
        }

        public int GetDefaultPlayerSkinIdFromAB()
        {
            return 1000;
        }

        public int IntervalOfInterstitial()
        {
            // Reads "ADInterTime" from remote config, defaulting to "30". int.Parse throws if the
            // value is not an integer.
            return int.Parse(GetABTestConfig("ADInterTime", "30"));
        }

        /// <summary>
        /// 合并包裹刷新时是否计时
        /// </summary>
        public bool ABTest_MergeBag()
        {
            return false;
        }
        
        /// <summary>
        /// 包裹数量是否限制
        /// </summary>
        public bool ABTest_BagCountLimit()
        {
            return true;
        }
        
        /// <summary>
        /// 大包字母开局是否有字母
        /// </summary>
        public bool ABTest_EndBag()
        {
            return true;
        }

        string GetABTestConfig(string key, string def)
        {
          return  GameAnalyticsSDK.GameAnalytics.GetRemoteConfigsValueAsString(key, def); 
        }
        
        public void Clear()
        {
            PlayerDiamondThisTime = 0;
            PlayerFloorCountThisTime = -1;
        }
    }
}
