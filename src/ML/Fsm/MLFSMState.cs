/*
 * Base class for MLFSM states. It has empty lifecycle hooks that the machine calls (init, enter,
 * update, exit and destroy) and a table of event handlers keyed by integer event id. Subclasses
 * subscribe handlers, the machine delivers events through OnEvent, and ChangeState lets a state
 * switch the machine it belongs to.
 */
using System.Collections.Generic;

namespace ML.Fsm
{
    public abstract class MLFSMState<TOwner, TStateKey> where TOwner : class
    {
        protected Dictionary<int, FSMEventHandler<TOwner, TStateKey>> fSMEventHandlers;
        public bool IsGolbalState { get; private set; }

        public MLFSMState() : this(false)
        {
        }

        public MLFSMState(bool isGolbalState)
        {
            init(isGolbalState);
        }

        protected internal virtual void OnInit(TOwner owner, MLFSM<TOwner, TStateKey> mLFSM)
        {
        }

        protected internal virtual void OnEnter(TOwner owner, MLFSM<TOwner, TStateKey> mLFSM)
        {
        }

        protected internal virtual void OnUpdate(TOwner owner, MLFSM<TOwner, TStateKey> mLFSM, float dt)
        {
        }

        protected internal virtual void OnExit(TOwner owner, MLFSM<TOwner, TStateKey> mLFSM, bool isShutdown)
        {
        }

        /// <summary>
        /// Clears the handler table when the machine shuts down; an override that skips the base
        /// call keeps its handlers.
        /// </summary>
        protected internal virtual void OnDestroy(TOwner owner, MLFSM<TOwner, TStateKey> mLFSM)
        {
            fSMEventHandlers.Clear();
        }

        private void init(bool isGolbalState)
        {
            IsGolbalState = isGolbalState;
            fSMEventHandlers = new Dictionary<int, FSMEventHandler<TOwner, TStateKey>>();
        }

        /// <summary>
        /// A second handler for the same id is combined into a multicast delegate, so both run, in
        /// subscription order.
        /// </summary>
        protected void SubscribeEvent(int eventId, FSMEventHandler<TOwner, TStateKey> fSMEventHandler)
        {
            if (!fSMEventHandlers.ContainsKey(eventId))
            {
                fSMEventHandlers.Add(eventId, fSMEventHandler);
                return;
            }

            fSMEventHandlers[eventId] += fSMEventHandler;
        }

        protected void UnsubscribeEvent(int eventId, FSMEventHandler<TOwner, TStateKey> fSMEventHandler)
        {
            if (fSMEventHandlers.ContainsKey(eventId))
            {
                // Removing the last handler leaves the key mapped to null, which OnEvent checks
                // for.
                fSMEventHandlers[eventId] -= fSMEventHandler;
            }
        }

        protected void UnsubscribeAllEvent()
        {
            fSMEventHandlers.Clear();
        }

        internal void OnEvent(MLFSM<TOwner, TStateKey> fsm, object sender, int eventId,
            object userData)
        {
            FSMEventHandler<TOwner, TStateKey> fSMEventHandler = null;
            if (fSMEventHandlers.TryGetValue(eventId, out fSMEventHandler))
            {
                if (fSMEventHandler != null)
                {
                    fSMEventHandler(fsm, sender, userData);
                }
            }
        }

        /// <summary>
        /// The machine's ChangeState is internal, so states reach it through this wrapper.
        /// </summary>
        protected void ChangeState(MLFSM<TOwner, TStateKey> mLFSM, TStateKey stateKey)
        {
            mLFSM.ChangeState(stateKey);
        }
    }
}
