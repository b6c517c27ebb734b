/*
 * Packet header whose type is fixed as client-to-server; everything else comes from
 * PacketHeaderBase.
 */
namespace EvdeRia
{
    public sealed class CSPacketHeader : PacketHeaderBase
    {
        public CSPacketHeader()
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
