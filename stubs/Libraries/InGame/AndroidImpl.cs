// Stands in for the Fabric runtime's Android implementation (its Java side is not in the tree),
// which the in-tree Impl.Make hands out. It is compiled into the game's assembly, not into Stubs,
// because it derives from the in-tree internal Impl. There is no Fabric Java SDK to start: it
// keeps Impl's Initialize, which logs and gives an empty string.
namespace Fabric.Runtime.Internal
{
    internal class AndroidImpl : Impl
    {
    }
}
