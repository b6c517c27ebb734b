/*
 * Keeps a pool of diamond HUD items under one root and drives them each frame. Both Show methods
 * take an item from the pool or create one, add it to the active list and give it a start point.
 * Update asks every active item to Refresh; on a false return it resets the item, drops it from
 * the list and unspawns it back to the pool. Start must run first, since it creates both the pool
 * and the active list.
 */
using System.Collections.Generic;
using GameFramework.ObjectPool;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class DimondHUDComponent : GameFrameworkComponent
    {
        [SerializeField] private DiamondHudItem m_HPBarItemTemplate = null;

        [SerializeField] private Transform m_HPBarInstanceRoot = null;

        [SerializeField] private int m_InstancePoolCapacity = 16;

        private IObjectPool<DiamondHudItemObject> m_HPBarItemObjectPool = null;

        private List<DiamondHudItem> m_ActiveHPBarItems = null;

        private void Start()
        {
            if (m_HPBarInstanceRoot == null)
            {
                Log.Error("You must set HP bar instance root first.");
                return;
            }

            // A single-spawn pool hands each wrapper to one caller at a time. Its capacity comes
            // from the inspector field, 16 by default.
            m_HPBarItemObjectPool =
                GameEntry.ObjectPool.CreateSingleSpawnObjectPool<DiamondHudItemObject>("HPBarItem",
                    m_InstancePoolCapacity);
            m_ActiveHPBarItems = new List<DiamondHudItem>();
        }

        private void OnDestroy()
        {
        }

        private void Update()
        {
            // Walks backwards because HideBagHud removes entries from this list; a forward loop
            // would skip the item after each removal.
            for (int i = m_ActiveHPBarItems.Count - 1; i >= 0; i--)
            {
                var hpBarItem = m_ActiveHPBarItems[i];
                if (!hpBarItem.Refresh())
                {
                    HideBagHud(hpBarItem);
                }
            }
        }

        public void ShowDiamonHudFrom3D(Vector3 world)
        {
            var hpBarItem = CreateHPBarItem();
            m_ActiveHPBarItems.Add(hpBarItem);
            // The instance root must be a RectTransform, or this cast throws.
            hpBarItem.Init((RectTransform)m_HPBarInstanceRoot, world);
        }

        public void ShowDiamonHudFrom2D(Vector2 uiPos)
        {
            var hpBarItem = CreateHPBarItem();
            m_ActiveHPBarItems.Add(hpBarItem);
            hpBarItem.Init((RectTransform)m_HPBarInstanceRoot, uiPos);
        }

        private void HideBagHud(DiamondHudItem hpBarItem)
        {
            hpBarItem.Reset();
            m_ActiveHPBarItems.Remove(hpBarItem);
            m_HPBarItemObjectPool.Unspawn(hpBarItem);
        }

        private DiamondHudItem CreateHPBarItem()
        {
            DiamondHudItem hpBarItem = null;
            DiamondHudItemObject hpBarItemObject = m_HPBarItemObjectPool.Spawn();
            if (hpBarItemObject != null)
            {
                hpBarItem = (DiamondHudItem)hpBarItemObject.Target;
            }
            else
            {
                // When no pooled item is free, a new copy of the template is parented under the
                // root at unit scale. It is registered as already spawned, so a later Unspawn
                // returns it to the pool.
                hpBarItem = Instantiate(m_HPBarItemTemplate);
                Transform transform = hpBarItem.GetComponent<Transform>();
                transform.SetParent(m_HPBarInstanceRoot);
                transform.localScale = Vector3.one;
                m_HPBarItemObjectPool.Register(DiamondHudItemObject.Create(hpBarItem), true);
            }

            return hpBarItem;
        }
    }
}
