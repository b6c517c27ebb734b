// Stand-in for GameFramework's FSM and procedures (GameFramework.Fsm.IFsm/FsmState, GameFramework.Procedure.ProcedureBase, UnityGameFramework.Runtime.ProcedureComponent): the procedures are states of one FSM updated every frame.
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.Fsm;
using GameFramework.Procedure;
using UnityEngine;

namespace GameFramework.Fsm
{
    /// <summary>
    /// This interface is empty in this stub, so states cannot reach anything through it; the
    /// library's IFsm also exposes the owner, the current state and named data storage.
    /// </summary>
    public interface IFsm<T> where T : class
    {
    }

    public abstract class FsmState<T> where T : class
    {
        protected internal virtual void OnEnter(IFsm<T> fsm)
        {
        }

        protected internal virtual void OnUpdate(IFsm<T> fsm, float elapseSeconds, float realElapseSeconds)
        {
        }

        /// <summary>
        /// This stub has no shutdown path, so OnLeave always gets false, and it has no OnInit or
        /// OnDestroy, which the library's FsmState also calls.
        /// </summary>
        protected internal virtual void OnLeave(IFsm<T> fsm, bool isShutdown)
        {
        }

        protected void ChangeState<TState>(IFsm<T> fsm) where TState : FsmState<T>
        {
            ChangeState(fsm, typeof(TState));
        }

        private void ChangeState(IFsm<T> fsm, Type stateType)
        {
            Fsm<T> fsmImplement = fsm as Fsm<T>;
            if (fsmImplement == null)
            {
                throw new GameFrameworkException("FSM is invalid.");
            }

            fsmImplement.ChangeState(stateType);
        }
    }

    internal sealed class Fsm<T> : IFsm<T> where T : class
    {
        private readonly List<FsmState<T>> m_States;
        private FsmState<T> m_CurrentState = null;

        public Fsm(List<FsmState<T>> states)
        {
            m_States = states;
        }

        public FsmState<T> CurrentState
        {
            get
            {
                return m_CurrentState;
            }
        }

        public void Start(Type stateType)
        {
            if (m_CurrentState != null)
            {
                throw new GameFrameworkException("FSM is running, can not start again.");
            }

            m_CurrentState = GetState(stateType);
            m_CurrentState.OnEnter(this);
        }

        public void Update(float elapseSeconds, float realElapseSeconds)
        {
            if (m_CurrentState == null)
            {
                return;
            }

            m_CurrentState.OnUpdate(this, elapseSeconds, realElapseSeconds);
        }

        internal void ChangeState(Type stateType)
        {
            if (m_CurrentState == null)
            {
                throw new GameFrameworkException("Current state is invalid.");
            }

            FsmState<T> state = GetState(stateType);
            m_CurrentState.OnLeave(this, false);
            m_CurrentState = state;
            m_CurrentState.OnEnter(this);
        }

        private FsmState<T> GetState(Type stateType)
        {
            FsmState<T> state = m_States.Find(s => s.GetType() == stateType);
            if (state == null)
            {
                throw new GameFrameworkException(Utility.Text.Format("FSM can not find state '{0}'.", stateType.FullName));
            }

            return state;
        }
    }
}

namespace GameFramework.Procedure
{
    /// <summary>
    /// The owner of the procedure FSM.
    /// </summary>
    public interface IProcedureManager
    {
    }

    public abstract class ProcedureBase : FsmState<IProcedureManager>
    {
    }
}

namespace UnityGameFramework.Runtime
{
    public sealed class ProcedureComponent : GameFrameworkComponent
    {
        private Fsm<IProcedureManager> m_ProcedureFsm = null;
        private Type m_EntranceProcedureType = null;

        /// <summary>
        /// Stand-in setter (the inspector's list): full type names of the procedures to create.
        /// </summary>
        public string[] AvailableProcedureTypeNames
        {
            get;
            set;
        }

        /// <summary>
        /// Stand-in setter (the inspector's choice): full type name of the procedure to start with.
        /// </summary>
        public string EntranceProcedureTypeName
        {
            get;
            set;
        }

        public ProcedureBase CurrentProcedure
        {
            get
            {
                return m_ProcedureFsm == null ? null : (ProcedureBase)m_ProcedureFsm.CurrentState;
            }
        }

        /// <summary>
        /// Creates the procedures; the entrance starts at the first Update, after every Start of the frame has run.
        /// </summary>
        private void Start()
        {
            List<FsmState<IProcedureManager>> procedures = new List<FsmState<IProcedureManager>>();
            foreach (string typeName in AvailableProcedureTypeNames ?? new string[0])
            {
                Type type = UIComponent.FindType(typeName);
                if (type == null || !typeof(ProcedureBase).IsAssignableFrom(type))
                {
                    Log.Error("Can not find procedure type '{0}'.", typeName);
                    return;
                }

                ProcedureBase procedure = (ProcedureBase)Activator.CreateInstance(type);
                procedures.Add(procedure);
                if (typeName == EntranceProcedureTypeName)
                {
                    m_EntranceProcedureType = type;
                }
            }

            if (m_EntranceProcedureType == null)
            {
                Log.Error("Entrance procedure is invalid.");
                return;
            }

            m_ProcedureFsm = new Fsm<IProcedureManager>(procedures);
        }

        private void Update()
        {
            if (m_ProcedureFsm == null)
            {
                return;
            }

            if (m_ProcedureFsm.CurrentState == null)
            {
                m_ProcedureFsm.Start(m_EntranceProcedureType);
                return;
            }

            m_ProcedureFsm.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }
}
