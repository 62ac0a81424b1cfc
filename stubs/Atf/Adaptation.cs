// Stand-in for the outside framework's adaptation.
using System.Linq;
using Sce.Atf.Dom;

namespace Sce.Atf.Adaptation;

public static class Adapters
{
    /// <summary>The object itself if it is a T; for an adapter, what its node gives; for a node, its first adapter that is a T; else null.</summary>
    public static T As<T>(this object obj) where T : class
    {
        if (obj is T)
            return (T)obj;
        if (obj is DomNodeAdapter adapter)
            return As<T>(adapter.DomNode);
        return (obj as DomNode)?.NodeAdapters.OfType<T>().FirstOrDefault();
    }

    public static bool Is<T>(this object obj) where T : class => As<T>(obj) != null;
}
