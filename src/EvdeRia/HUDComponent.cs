/*
 * Pools BagHudItem labels under one root and updates them each frame. ShowBagHud takes a pooled
 * item or makes a new one, adds it to the active list and starts it on a world transform and
 * count. Update calls Refresh on every active item; when it returns false, the item is reset,
 * removed from the list and unspawned. Start creates the pool and list, so it must run before
 * Update or ShowBagHud.
 */
using System.Collections.Generic;
using GameFramework.ObjectPool;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class HUDComponent : GameFrameworkComponent
    {
        [SerializeField] private BagHudItem m_HPBarItemTemplate = null;

        [SerializeField] private Transform m_HPBarInstanceRoot = null;

        [SerializeField] private int m_InstancePoolCapacity = 16;

        private IObjectPool<BagHudItemObject> m_HPBarItemObjectPool = null;

        private List<BagHudItem> m_ActiveHPBarItems = null;

        private void Start()
        {
            if (m_HPBarInstanceRoot == null)
            {
                Log.Error("You must set HP bar instance root first.");
                return;
            }

            m_HPBarItemObjectPool =
                GameEntry.ObjectPool.CreateSingleSpawnObjectPool<BagHudItemObject>("HPBarItem", m_InstancePoolCapacity);
            m_ActiveHPBarItems = new List<BagHudItem>();
        }

        private void OnDestroy()
        {
        }

        private void Update()
        {
            // Iterates from the end so that removals in HideBagHud do not skip the next item.
            for (int i = m_ActiveHPBarItems.Count - 1; i >= 0; i--)
            {
                var hpBarItem = m_ActiveHPBarItems[i];
                if (!hpBarItem.Refresh())
                {
                    HideBagHud(hpBarItem);
                }
            }
        }

        public void ShowBagHud(Transform world, int count)
        {
            var hpBarItem = CreateHPBarItem();
            m_ActiveHPBarItems.Add(hpBarItem);
            // The item joins the active list before Init, so an item that Init marks complete at
            // once is recycled on the next Update.
            hpBarItem.Init((RectTransform)m_HPBarInstanceRoot, world, count);
        }

        private void HideBagHud(BagHudItem hpBarItem)
        {
            hpBarItem.Reset();
            m_ActiveHPBarItems.Remove(hpBarItem);
            m_HPBarItemObjectPool.Unspawn(hpBarItem);
        }

        private BagHudItem CreateHPBarItem()
        {
            BagHudItem hpBarItem = null;
            BagHudItemObject hpBarItemObject = m_HPBarItemObjectPool.Spawn();
            if (hpBarItemObject != null)
            {
                hpBarItem = (BagHudItem)hpBarItemObject.Target;
            }
            else
            {
                // A fresh copy is created and parented only when the pool has no free item. It is
                // registered as spawned so HideBagHud's Unspawn can give it back.
                hpBarItem = Instantiate(m_HPBarItemTemplate);
                Transform transform = hpBarItem.GetComponent<Transform>();
                transform.SetParent(m_HPBarInstanceRoot);
                transform.localScale = Vector3.one;
                m_HPBarItemObjectPool.Register(BagHudItemObject.Create(hpBarItem), true);
            }

            return hpBarItem;
        }
    }
}
