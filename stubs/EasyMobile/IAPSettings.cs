// Stand-in for EasyMobile's IAP settings (EM_Settings.InAppPurchasing, IAPSettings, IAPProduct).
using System.Collections.Generic;

namespace EasyMobile
{
    public class IAPProduct
    {
        public string Name { get; private set; }
        public string Id { get; private set; }
        public IAPProductType Type { get; private set; }

        public IAPProduct(string name, string id, IAPProductType type)
        {
            Name = name;
            Id = id;
            Type = type;
        }
    }

    public class IAPSettings
    {
        IAPProduct[] products;

        /// <summary>
        /// The game's in-app items as its data lists them, named by their store id: the cash
        /// charges (ShopData of type _Dia) are consumable, the packages non-consumable. Built once
        /// the data is loaded.
        /// </summary>
        public IAPProduct[] Products
        {
            get
            {
                if (products == null || products.Length == 0)
                {
                    List<IAPProduct> list = new List<IAPProduct>();
                    foreach (ShopData shopData in GameDataBase.GetInstance().shopDatase.Values)
                    {
                        if (shopData.type == ShopData.ChargeType._Dia && !string.IsNullOrEmpty(shopData.itemId))
                            list.Add(new IAPProduct(shopData.itemId, shopData.itemId, IAPProductType.Consumable));
                    }
                    foreach (PackageData packageData in GameDataBase.GetInstance().packageDatase.Values)
                    {
                        if (!string.IsNullOrEmpty(packageData.itemId))
                            list.Add(new IAPProduct(packageData.itemId, packageData.itemId, IAPProductType.NonConsumable));
                    }
                    products = list.ToArray();
                }
                return products;
            }
        }
    }

    public static class EM_Settings
    {
        static readonly IAPSettings inAppPurchasing = new IAPSettings();

        public static IAPSettings InAppPurchasing
        {
            get { return inAppPurchasing; }
        }
    }
}
