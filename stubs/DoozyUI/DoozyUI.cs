// Stand-in for the DoozyUI namespace (a UI library, not rebuilt): src imports it and uses nothing from it.
namespace DoozyUI
{
}
