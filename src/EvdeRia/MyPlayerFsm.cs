/*
 * Player state machine: the constructor registers one behaviour per state, and the string keys and
 * integer event ids below are the shared names that behaviours use to pass data and trigger
 * transitions. MyPlayerFsmChangeStateEvent is the payload of Event_ChangeState and carries the
 * state that Move switches to.
 */
using ML.Fsm;

namespace EvdeRia
{
    public class MyPlayerFsmChangeStateEvent
    {
        public MyPlayerFState MyPlayerFState;
        public MyPlayerFsmChangeStateEvent(MyPlayerFState fState)
        {
            this.MyPlayerFState = fState;
        }
    }

    public class MyPlayerFsm : MLFSM<MyPlayerEntity, MyPlayerFState>
    {
        /// <summary>
        /// Move writes DataKey_DeadReason before switching to Dead, and writes DataKey_Bridge for
        /// Bridge to read on entry.
        /// </summary>
        public static readonly string DataKey_DeadReason = "DataKey_DeadReason";
        public static readonly string DataKey_Bridge = "DataKey_Bridge";
        /// <summary>
        /// ChangeState and EnterBridge are handled in Move, Pose in Choice1 and ExitBridge in
        /// Bridge.
        /// </summary>
        public static readonly int Event_ChangeState = 1000;
        public static readonly int Event_Pose = 1001;
        public static readonly int Event_EnterBridge = 1002;
        public static readonly int Event_ExitBridge = 1003;
        public MyPlayerFsm(MyPlayerEntity Owner) : base(Owner)
        {
            AddState(MyPlayerFState.Idle, new MyPlayerBehaviorIdle());
            AddState(MyPlayerFState.Move, new MyPlayerBehaviorMove());
            AddState(MyPlayerFState.PrepareToStage, new MyPlayerBehaviourPrepareToStage());
            AddState(MyPlayerFState.Stage, new MyPLayerBehaviorStage());
            AddState(MyPlayerFState.EndLine, new MyPlayerBehaviorEndLine());
            AddState(MyPlayerFState.Dead, new MyPlayerBehaviorDead());
            AddState(MyPlayerFState.Choice1, new MyPlayerBehaviourChoice1());
            AddState(MyPlayerFState.Bridge, new MyPlayerBehaviourBridge());
        }
    }
}
