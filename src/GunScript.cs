using UnityEngine;

/// <summary>
/// Marks the rifle model in a rifle prefab (GunBaseController.muzzleEffectController).
/// </summary>
public class GunScript : MonoBehaviour
{
}
