// Stand-in for EasyMobile's IAP settings (EM_Settings.InAppPurchasing, IAPSettings, IAPProduct).
using System.Collections.Generic;

namespace EasyMobile
{
    // Named by its store id.
    public class IAPProduct
    {
        public string Id { get; }
        public IAPProductType Type { get; }
        public string Name { get { return Id; } }

        public IAPProduct(string id, IAPProductType type)
        {
            Id = id;
            Type = type;
        }
    }

    public class IAPSettings
    {
        IAPProduct[] products;

        // The game's in-app items as its data lists them: the cash charges (ShopData of type _Dia)
        // are consumable, the packages non-consumable.
        public IAPProduct[] Products
        {
            get
            {
                if (products == null)
                {
                    List<IAPProduct> list = new List<IAPProduct>();
                    foreach (ShopData shopData in GameDataBase.GetInstance().shopDatase.Values)
                    {
                        if (shopData.type == ShopData.ChargeType._Dia && !string.IsNullOrEmpty(shopData.itemId))
                            list.Add(new IAPProduct(shopData.itemId, IAPProductType.Consumable));
                    }
                    foreach (PackageData packageData in GameDataBase.GetInstance().packageDatase.Values)
                    {
                        if (!string.IsNullOrEmpty(packageData.itemId))
                            list.Add(new IAPProduct(packageData.itemId, IAPProductType.NonConsumable));
                    }
                    products = list.ToArray();
                }
                return products;
            }
        }
    }

    public static class EM_Settings
    {
        public static readonly IAPSettings InAppPurchasing = new IAPSettings();
    }
}
