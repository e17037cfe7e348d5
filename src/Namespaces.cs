// Namespaces that src files import with `using` but take no type from.
namespace Assets.Scripts
{
}

namespace Assets.Scripts.Common
{
}

namespace AssemblyCSharp.Scripts.Common
{
}
