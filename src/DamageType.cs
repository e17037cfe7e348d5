/// <summary>
/// Kind of damage a hit area deals (TargetPointValue.damageType); nothing reads it.
/// </summary>
public enum DamageType
{
}
