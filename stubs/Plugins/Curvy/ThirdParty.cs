// Stand-in for the FluffyUnderware.Curvy.ThirdParty namespace (Curvy plug-in): SceneGem.cs imports it but uses none of its types; this only gives the namespace a type.
namespace FluffyUnderware.Curvy.ThirdParty
{
    internal static class NamespaceHolder
    {
    }
}
