/*
 * Abstract roots for network packets and packet headers. Each subclass reports its direction
 * through PacketType, whose only value is ClientToServer.
 */
namespace EvdeRia
{
    /// <summary>
    /// 网络消息包类型
    /// </summary>
    public enum PacketType
    {
        ClientToServer,
    }

    /// <summary>
    /// 网络消息包基类
    /// </summary>
    public abstract class PacketBase
    {
        public abstract PacketType PacketType
        {
            get;
        }
    }

    /// <summary>
    /// 网络消息包头基类
    /// </summary>
    public abstract class PacketHeaderBase
    {
        public abstract PacketType PacketType
        {
            get;
        }
    }
}
