// Stand-in for GameFramework's event system (GameFramework.Event.GameEventArgs, UnityGameFramework.Runtime.EventComponent): subscribe by id, Fire (delivered on the next frame).
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.Event;
using UnityEngine;

namespace GameFramework.Event
{
    public abstract class GameEventArgs : EventArgs, IReference
    {
        public abstract int Id
        {
            get;
        }

        public abstract void Clear();
    }
}

namespace UnityGameFramework.Runtime
{
    public sealed class EventComponent : GameFrameworkComponent
    {
        private readonly Dictionary<int, List<EventHandler<GameEventArgs>>> m_Handlers = new Dictionary<int, List<EventHandler<GameEventArgs>>>();
        private readonly List<KeyValuePair<object, GameEventArgs>> m_Events = new List<KeyValuePair<object, GameEventArgs>>();

        public void Subscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (handler == null)
            {
                throw new GameFrameworkException("Event handler is invalid.");
            }

            List<EventHandler<GameEventArgs>> handlers;
            if (!m_Handlers.TryGetValue(id, out handlers))
            {
                handlers = new List<EventHandler<GameEventArgs>>();
                m_Handlers.Add(id, handlers);
            }

            // Subscribing the same handler twice to one id adds it again, so it runs twice, unlike
            // GameFramework, which by default throws on a duplicate handler.
            handlers.Add(handler);
        }

        public void Unsubscribe(int id, EventHandler<GameEventArgs> handler)
        {
            List<EventHandler<GameEventArgs>> handlers;
            if (m_Handlers.TryGetValue(id, out handlers))
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Queues the event; handlers run in this component's next Update.
        /// </summary>
        public void Fire(object sender, GameEventArgs e)
        {
            if (e == null)
            {
                throw new GameFrameworkException("Event is invalid.");
            }

            m_Events.Add(new KeyValuePair<object, GameEventArgs>(sender, e));
        }

        private void Update()
        {
            if (m_Events.Count == 0)
            {
                return;
            }

            // Events fired by the handlers wait for the next frame.
            KeyValuePair<object, GameEventArgs>[] events = m_Events.ToArray();
            m_Events.Clear();
            foreach (KeyValuePair<object, GameEventArgs> e in events)
            {
                HandleEvent(e.Key, e.Value);
            }
        }

        private void HandleEvent(object sender, GameEventArgs e)
        {
            List<EventHandler<GameEventArgs>> handlers;
            if (m_Handlers.TryGetValue(e.Id, out handlers))
            {
                foreach (EventHandler<GameEventArgs> handler in handlers.ToArray())
                {
                    handler(sender, e);
                }
            }

            // This stub only clears the event, while GameFramework also returns it to its
            // reference pool after the handlers run.
            e.Clear();
        }
    }
}
