/// <summary>
/// Cross-promotion banner games, in the order of GameDataBase's banner keys: the banner draws 0..2,
/// so the first three must be registered there (TowerDefense is not).
/// </summary>
public enum CrossMainBannerType
{
    Military, Archery, SlingShot, ShootingKing, TowerDefense
}
