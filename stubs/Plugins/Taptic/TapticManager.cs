// Stand-in for TapticPlugin.TapticManager (Taptic plug-in): GameForm.cs imports its static members with `using static` but calls none; the class only has to exist.
namespace TapticPlugin
{
    public static class TapticManager
    {
    }
}
