/// <summary>
/// Kind of damage a hit area deals (TargetPointValue.damageType); no kind is told apart yet.
/// </summary>
public enum DamageType
{
}
