/// <summary>
/// Virtual currency reported with a spend event (ExtraSDKManager.LogEventBuy): None (zero) reports
/// no amount; Size is the default.
/// </summary>
public enum BuyType
{
    None, Size
}
