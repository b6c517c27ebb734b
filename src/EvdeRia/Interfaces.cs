using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// 碰到后会加/减袋子的场景物体
    /// </summary>
    public interface IAddBagAble
    {
        /// <summary>
        /// 要加（减）的袋子数
        /// </summary>
        int IBagCountShouldAdd();

        AddBagType IGetAddType();

        /// <summary>
        /// 分数、等级、事件和 HUD 都更新后调用
        /// </summary>
        void IOnAddBag(Transform other);
    }

    /// <summary>
    /// 碰到后加钻石
    /// </summary>
    public interface IAddGem
    {
        int IGemCountToAdd();

        void IOnAdd(Transform other);
    }

    /// <summary>
    /// 能让旗子打开的碰撞体（主角）
    /// </summary>
    public interface ICanCrossFlag
    {
    }

    /// <summary>
    /// 碰到后让状态机切到指定状态
    /// </summary>
    public interface IChangeState<TState>
    {
        TState IStateToChange();
    }

    /// <summary>
    /// 检查点（舞台线、终点线）
    /// </summary>
    public interface ICheckPoint
    {
        CheckPointType IGetCheckPointTye();
    }

    /// <summary>
    /// 摆姿势的点
    /// </summary>
    public interface IChoicePose
    {
    }

    /// <summary>
    /// 现在还能不能触发碰撞
    /// </summary>
    public interface IColliderAble
    {
        bool IColliderAble();
    }

    /// <summary>
    /// 能拿购物袋的（终点台阶上的 NPC）
    /// </summary>
    public interface IHandleShoppingBagAble
    {
        void ISetShoppingBag(ShoppingBagEntity bag);
    }

    /// <summary>
    /// 碰到时播放音效，离开时停止
    /// </summary>
    public interface IPlaySoundAble
    {
        int ISoundIdToPlay();

        bool IPlaySingle();
    }

    /// <summary>
    /// 接收检查点进入的通知
    /// </summary>
    public interface IReceiveCheckPoint
    {
        void IOnCheckPointEnter(CheckPointType checkPointType, GameObject gameObject);
    }

    /// <summary>
    /// 选路：给出路径编号
    /// </summary>
    public interface ISetPathID
    {
        int GetPathID();
    }

    /// <summary>
    /// 碰到时主角要播的动画、特效和震动
    /// </summary>
    public interface IShouldEffect
    {
        int IEffectId();

        string IAnimName();

        float IAnimTime();

        bool IVibrate();
    }

    /// <summary>
    /// 终点台阶
    /// </summary>
    public interface IStepLike
    {
        int IGetStepLevel();

        void IOnArrived(GameObject other);

        CheckPointType IStepCheckPoint();
    }

    /// <summary>
    /// 碰到后主角停下一段时间
    /// </summary>
    public interface IStopMove
    {
        float IStopInterval();
    }
}
