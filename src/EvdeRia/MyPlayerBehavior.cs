/*
 * Base state for the player FSM. OnInit caches the owner, the FSM and the level's Curvy spline
 * from LevelReader, so derived states can read them later; it must run before any derived callback
 * uses those fields.
 */
using FluffyUnderware.Curvy;
using ML.Fsm;

namespace EvdeRia
{
	/// <summary> NotAll used Now
	/// For StateFsm Base Class  
	/// </summary>
    public class MyPlayerBehavior : ML.Fsm.MLFSMState<MyPlayerEntity,MyPlayerFState>
    {
        protected MyPlayerEntity CachedOwner;
        protected MLFSM<MyPlayerEntity, MyPlayerFState> CachedFSM;
        
        protected CurvySpline m_CurvySpline;
        protected internal override void OnInit(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM)
        {
            base.OnInit(owner, mLFSM);
            CachedFSM = mLFSM;
            CachedOwner = owner;
            m_CurvySpline = LevelReader.instance.CurvySpline;
        }
    }
}
