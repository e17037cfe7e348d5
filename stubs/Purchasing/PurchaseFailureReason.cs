// Stand-in for Unity IAP's PurchaseFailureReason (the members src and the billing stand-in use).
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        UserCancelled,
        PaymentDeclined
    }
}
