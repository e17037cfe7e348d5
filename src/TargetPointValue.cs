/*
 * Per-object data: a damage type, a score point value and an effect name.
 */
using UnityEngine;

public class TargetPointValue : MonoBehaviour
{

    public DamageType damageType;
    public int scorePoint;
    public string effect;
}
