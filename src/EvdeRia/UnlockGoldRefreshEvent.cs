/*
 * Event carrying an item's unlock price from a selected skin to the shop's buy label.
 */
using GameFramework.Event;
namespace EvdeRia
{
    public class UnlockGoldRefreshEvent : GameEventArgs
    {
        /// <summary>
        /// One id per event type, taken from the type's hash code.
        /// </summary>
        public static readonly int EventId = typeof(UnlockGoldRefreshEvent).GetHashCode();
        public int GoldCount;
        public override int Id
        {
            get
            {
                return EventId;
            }
        }


        public UnlockGoldRefreshEvent(int count)
        {
            GoldCount = count;
        }

        public override void Clear()
        {
            GoldCount = 0;
        }
    }
}
