using UnityGameFramework.Runtime;

namespace EvdeRia
{
    /// <summary>
    /// 内置数据组件。游戏启动时不需要任何内置数据（闪屏 SplashView 在启动场景中），这里只占 GameEntry.BuiltinData 的位置。
    /// </summary>
    public class BuiltinDataComponent : GameFrameworkComponent
    {
    }
}
