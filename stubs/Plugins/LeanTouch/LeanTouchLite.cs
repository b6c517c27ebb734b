// Stand-in for the LeanTouchLite namespace (LeanTouch plug-in): LevelReader.cs imports it but uses none of its types; this only gives the namespace a type.
namespace LeanTouchLite
{
    internal static class NamespaceHolder
    {
    }
}
