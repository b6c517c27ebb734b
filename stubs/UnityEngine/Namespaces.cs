// Stand-in for namespaces the game imports without using their types (Unity engine): UnityEngine.Rendering,
// Playables, Networking, UIElements, Assertions.
namespace UnityEngine.Rendering
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Playables
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Networking
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.UIElements
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Assertions
{
    internal static class NamespaceMarker
    {
    }
}
