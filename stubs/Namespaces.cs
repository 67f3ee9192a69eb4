// Stands in for the Unity engine and its add-ons: namespaces the scripts import and use nothing
// from. C# knows a namespace only through something declared in it, hence one internal
// placeholder class in each.
namespace DG.Tweening
{
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.Networking
{
    internal static class Placeholder
    {
    }
}
