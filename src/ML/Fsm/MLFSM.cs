/*
 * Generic finite-state machine that holds a set of states keyed by TStateKey and drives only the
 * current one. AddState registers and initialises each state, and LaunchWithState starts the
 * machine. After that, Update and FireEvent reach only the current state, and states move the
 * machine on through ChangeState. A string-keyed blackboard lets states share data. Shutdown exits
 * the current state, destroys every registered state and empties all the stores.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ML.Fsm
{
    public class MLFSM<TOwner, TStateKey> where TOwner : class 
    {
        /// <summary>
        /// 当前状态 Key
        /// </summary>
        public TStateKey CurrentStateKey { get; private set; }
        
        /// <summary>
        /// 持有者
        /// </summary>
        public TOwner Owner {get; private set;}
        
        /// <summary>
        /// 当前状态
        /// </summary>
        public MLFSMState<TOwner, TStateKey> CurrentState { get; private set;}

        /// <summary>
        /// 上一个状态
        /// </summary>
        public MLFSMState<TOwner, TStateKey> LastState { get; private set;}
        
        /// <summary>
        /// 全局状态
        /// </summary>
        public MLFSMState<TOwner, TStateKey> CurrentGlobalState { get; private set;}

        /// <summary>
        /// 所有状态
        /// </summary>
        public Dictionary<TStateKey, MLFSMState<TOwner, TStateKey>> States
        {
            get { return m_States; }
        }

        /// <summary>
        /// 所有的全局状态
        /// </summary>
        public Dictionary<TStateKey, MLFSMState<TOwner, TStateKey>> GlobalStates
        {
            get { return m_GlobalStates; }
        }

        private Dictionary<TStateKey, MLFSMState<TOwner, TStateKey>> m_States =
            new Dictionary<TStateKey, MLFSMState<TOwner, TStateKey>>();

        private Dictionary<TStateKey, MLFSMState<TOwner, TStateKey>> m_GlobalStates =
            new Dictionary<TStateKey, MLFSMState<TOwner, TStateKey>>();

        private System.Collections.Hashtable m_Data = new System.Collections.Hashtable();

        public MLFSM(TOwner Owner)
        {
            this.Owner = Owner;
        }

        public void AddState(TStateKey stateKey, MLFSMState<TOwner, TStateKey> state)
        {
            // A duplicate key is ignored with a warning, and the rejected state's OnInit is never
            // run.
            if (m_States.ContainsKey(stateKey))
            {
                Debug.LogWarning(string.Format("State <color=#F8F868>{0}</color> is already exist!!", stateKey));
                return;
            }

            // OnInit runs before the state is stored in the table.
            state.OnInit(Owner, this);
            m_States.Add(stateKey, state);
        }

        public void LaunchWithState(TStateKey stateKey)
        {
            ChangeState(stateKey);
        }

        public void Shutdown()
        {
            if (CurrentState != null)
            {
                // Passes true so the exiting state can tell a shutdown from a normal transition.
                CurrentState.OnExit(Owner, this, true);
            }

            foreach (var state in m_States)
            {
                state.Value.OnDestroy(Owner, this);
            }

            // LastState and CurrentStateKey keep their old values after a shutdown.
            CurrentState = null;
            m_States.Clear();
            m_GlobalStates.Clear();
            m_Data.Clear();
        }

        public void Update(float dt)
        {
            if (CurrentState == null)
            {
                return;
            }

            CurrentState.OnUpdate(Owner, this, dt);
        }

        /// <summary>
        /// An unknown key leaves the machine untouched. Otherwise the steps are: exit the old
        /// state, keep it as LastState, switch the current state and key, then enter the new state,
        /// so OnEnter already sees the new CurrentStateKey. Changing to the current key exits and
        /// re-enters the same state.
        /// </summary>
        internal void ChangeState(TStateKey stateKey)
        {
            if (!IsContainState(stateKey))
            {
                Debug.LogWarning(string.Format("State <color=#F8F868>{0}</color> Not Exist!!", stateKey.ToString()));
                return;
            }
            
            MLFSMState<TOwner, TStateKey> stateToEnter = m_States[stateKey];
            if (CurrentState != null)
            {
                CurrentState.OnExit(Owner, this, false);
            }

            LastState = CurrentState;
            CurrentState = stateToEnter;
            CurrentStateKey = stateKey;
            stateToEnter.OnEnter(Owner, this);
        }

        public void FireEvent(object sender, int eventId, object userdata)
        {
            if (CurrentState == null)
            {
                return;
            }

            // Events go only to the current state; with no current state they are dropped.
            CurrentState.OnEvent(this, sender, eventId, userdata);
        }
        
        /// <summary>
        /// 黑板
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetData(string key, object value)
        {
            // Overwrites the value of an existing key, otherwise adds the key.
            if (m_Data.ContainsKey(key))
            {
                m_Data[key] = value;
                return;
            }
            m_Data.Add(key, value);
        }

        public object GetData(string key)
        {
            // A missing key and a stored null both come back as null.
            if (!m_Data.ContainsKey(key))
            {
                return null;
            }

            return m_Data[key];
        }
        
        private bool IsContainState(TStateKey stateKey)
        {
            return m_States.ContainsKey(stateKey);
        }
    }
}
