/*
 * Base for packets whose type is fixed as client-to-server; subclasses supply everything else.
 */
namespace EvdeRia
{
    public abstract class CSPacketBase : PacketBase
    {
        protected CSPacketBase()
        {
        }

        public override PacketType PacketType
        {
            get
            {
                return PacketType.ClientToServer;
            }
        }
    }
}
