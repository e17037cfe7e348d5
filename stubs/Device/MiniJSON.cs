// Stand-in for the MiniJSON namespace, which ChargeShopContainer.cs imports without using anything from it.
namespace MiniJSON
{
}
