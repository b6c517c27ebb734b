namespace Prisaza
{
    /// <summary>
    /// 统计服务的提供者，MLGameAnalytics 在 Start 里初始化每一个
    /// </summary>
    public interface IGameAnalyticsProvider
    {
        void Initialize(bool consent);
    }
}
