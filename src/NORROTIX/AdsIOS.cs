/*
 * Declares an empty iOS ads class with no fields or methods.
 */
using GameFramework.Event;

namespace NORROTIX
{
    public class AdsIOS
    {
    }
}
