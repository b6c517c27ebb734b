/*
 * Declares an empty iOS user class with no fields or methods.
 */
using GameFramework.Event;

namespace NORROTIX
{
    public class AppUserIOS
    {
    }
}
