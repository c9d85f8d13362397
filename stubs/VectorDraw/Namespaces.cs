// Stand-in for VectorDraw: namespaces that 004_lorveTro only names in a using, and of which it
// calls nothing. Each holds one empty type so that the namespace exists.

namespace VectorDraw.Professional.ActionDialogs
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.ActionUtilities
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.Actions
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.ControlObjects
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.ControlUtilities
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.EventArguments
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.Interfaces
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.MemoryManagement
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.Primitives
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.Quadtrees
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.vdCommandLine
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Professional.vdEvents
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace VectorDraw.Serialize
{
    internal static class NamespacePlaceholder
    {
    }
}
