/*
 * Defines event arguments for player events: a general event carrying an event kind and the
 * player, and a bag-count change carrying a count and the player. Each event's Id is the hash code
 * of its own type, and Clear resets the fields so the argument objects can be reused.
 */
using GameFramework.Event;

namespace EvdeRia
{
    public class PlayerDropBagData
    {
        public ChangeBagCountWay DropBagWay;

        /// <summary>
        /// Passed as detach user data; ShoppingBagEntity.OnDetachFrom hides the bag at once for
        /// Hide and lets it fall for any other way.
        /// </summary>
        public PlayerDropBagData(ChangeBagCountWay dropBagWay)
        {
            DropBagWay = dropBagWay;
        }
    }

    public class PlayerEventData:GameEventArgs
    {
        public static readonly int EventId = typeof(PlayerEventData).GetHashCode();
        public PlayerEventType EType;
        public PlayerEntity Player;
        public PlayerEventData(PlayerEventType EType,PlayerEntity Player)
        {
            this.EType = EType;
            this.Player = Player;
        }
        public override int Id => EventId;
        public override void Clear()
        {
            EType = PlayerEventType.None;
            Player = null;
        }
    }
	/// <summary>
	/// player bag status event
	/// </summary>
    public class PlayerBagChangeEvent:GameEventArgs
    {
        public static readonly int EventId = typeof(PlayerBagChangeEvent).GetHashCode();

        public PlayerEntity Player;
        public int count;

        public PlayerBagChangeEvent(int count, PlayerEntity Player)
        {
            this.count = count;
            this.Player = Player;
        }
        public override int Id => EventId;

        public override void Clear()
        {
            count = 0;
            Player = null;
        }
    }
}
