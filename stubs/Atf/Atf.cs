// Stand-in for the outside framework: named by an alias only, so empty.
namespace Sce.Atf;

public static class PathUtil { }
