// Stand-in for the Silverlight 1.1 runtime: the page's files import System.Windows.Ink and
// System.Windows.Media.Animation but call nothing in them. A namespace with no type is not visible from
// another assembly, so each holds one internal placeholder type.

namespace System.Windows.Ink
{
    internal class Placeholder
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal class Placeholder
    {
    }
}
