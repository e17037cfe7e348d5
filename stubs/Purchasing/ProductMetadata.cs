// Stand-in for Unity IAP's ProductMetadata (the store's localized texts for a product: none on this machine).
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString = "";
        public string localizedTitle = "";
        public string localizedDescription = "";
    }
}
