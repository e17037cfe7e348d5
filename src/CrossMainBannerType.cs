/// <summary>
/// Cross-promotion banner games; the banner draws one of the first three, which GameDataBase holds.
/// </summary>
public enum CrossMainBannerType
{
    Military, Archery, SlingShot, ShootingKing, TowerDefense
}
