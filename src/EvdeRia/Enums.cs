namespace EvdeRia
{
    /// <summary>
    /// 游戏模式
    /// </summary>
    public enum GameMode
    {
        Normal,
    }

    /// <summary>
    /// 一局游戏的状态：Preload -> Loading -> Loaded（场景加载成功）-> Running（第一次点击后）
    /// </summary>
    public enum GameState
    {
        Preload,
        Loading,
        Loaded,
        Running,
    }

    /// <summary>
    /// 主角状态
    /// </summary>
    public enum PlayerState
    {
        Idle,
        Move,
        OverStageLine,
        OverEndLine,
        Dead,
    }

    /// <summary>
    /// 主角状态机的状态
    /// </summary>
    public enum MyPlayerFState
    {
        Idle,
        Move,
        PrepareToStage,
        Stage,
        EndLine,
        Dead,
        Choice1,
        Bridge,
    }

    /// <summary>
    /// 死亡原因
    /// </summary>
    public enum DeadReason
    {
        Falldown,
        Zero,
        Bridge,
    }

    /// <summary>
    /// 主角事件类型
    /// </summary>
    public enum PlayerEventType
    {
        None,
        LeveChanged,
        GetStage,
        GetEndline,
        GetDiamond,
    }

    /// <summary>
    /// 加袋类型。门的名字 "DoorN" 里的 N 直接转换成这个值（见 LuckyDoorComp）：
    /// 1、2 用配置的加/减数量，大于 2 的用门上的数字。
    /// </summary>
    public enum AddBagType
    {
        Right = 1,
        Wrong = 2,
        Add = 3,
        Sub = 4,
        Mul = 5,
        Div = 6,
    }

    /// <summary>
    /// 门的类型，与 AddBagType 同值（同一个数字转换成两个枚举）
    /// </summary>
    public enum doorType
    {
        Right = 1,
        Wrong = 2,
        Add = 3,
        Sub = 4,
        Mul = 5,
        Div = 6,
    }

    /// <summary>
    /// 袋子数量变化的方式
    /// </summary>
    public enum ChangeBagCountWay
    {
        None,
        Obstacle,
        Clean,
        Hide,
        TmpForMerge,
    }

    /// <summary>
    /// 检查点类型
    /// </summary>
    public enum CheckPointType
    {
        StartPoint,
        StagePoint,
        EndPoint,
        EnterPoint,
        StopPoint,
    }

    /// <summary>
    /// HUD 显示的位置
    /// </summary>
    public enum HUDPlace
    {
        Top,
        Left,
        Right,
    }

    /// <summary>
    /// 场景加载的方式
    /// </summary>
    public enum LoadModule
    {
        LaunchLoad,
        SucccessLoad,
        ReplayLoad,
    }

    /// <summary>
    /// 商店格子所属的页
    /// </summary>
    public enum PageType
    {
        Player,
        Bag,
    }

    /// <summary>
    /// 商店当前页。none 是打开前的值，这样 OnInit 里第一次切到 skin 页会加载数据。
    /// </summary>
    public enum ShopPage
    {
        none,
        skin,
        bag,
    }

    /// <summary>
    /// 解锁状态
    /// </summary>
    public enum UnlockStatue
    {
        None,
        Lock,
        Unlock,
    }

    /// <summary>
    /// 解锁方式
    /// </summary>
    public enum UnlockType
    {
        Default,
        GoldUnlock,
        VideoUnlock,
    }

    /// <summary>
    /// 摄像机视角。None 是初始值，这样 Start 里第一次设置 HomeView 会生效。
    /// </summary>
    public enum ViewPort
    {
        None,
        HomeView,
    }

    /// <summary>
    /// 实体数据的用途
    /// </summary>
    public enum DataType
    {
        Default,
        InShop,
    }

    /// <summary>
    /// 主角身上的部位，每个部位同时只穿一件（DRPlayerPart.EPart）。
    /// 代码里不按名字用任何部位，值就是部件表里的部位编号：(PlayerPart)编号。
    /// </summary>
    public enum PlayerPart
    {
    }

    /// <summary>
    /// 横幅广告的位置
    /// </summary>
    public enum ADBannerPlace
    {
        Bottom,
    }

    /// <summary>
    /// 广告类型（打点用）
    /// </summary>
    public enum MLADType
    {
        Undefined,
        RewardedVideo,
        Interstitial,
        Banner,
        Splash,
    }

    /// <summary>
    /// 广告行为（打点用）
    /// </summary>
    public enum MLADAction
    {
        Undefined,
        Show,
        Clicked,
        Close,
        FailedShow,
        RewardReceived,
    }
}
