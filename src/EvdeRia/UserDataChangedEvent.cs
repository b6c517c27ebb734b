/*
 * Event argument fired after the user profile changes; it carries no data, so listeners reread the
 * profile themselves.
 */
using GameFramework;
using GameFramework.Event;

namespace EvdeRia
{
    public class UserDataChangedEvent : GameEventArgs
    {
        public static readonly int EventId = typeof(UserDataChangedEvent).GetHashCode();
        public override int Id
        {
            get { return EventId; }
        }
        public override void Clear()
        {
        }
    }
}
