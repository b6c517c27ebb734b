namespace ML.Fsm
{
    /// <summary>
    /// 状态机事件处理函数
    /// </summary>
    public delegate void FSMEventHandler<TOwner, TStateKey>(MLFSM<TOwner, TStateKey> fsm, object sender, object userData) where TOwner : class;
}
