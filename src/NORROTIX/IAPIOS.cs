/*
 * Declares an empty iOS class, IAPIOS, with no fields or methods.
 */
using GameFramework.Event;

namespace NORROTIX
{
    public class IAPIOS
    {
    }
}
