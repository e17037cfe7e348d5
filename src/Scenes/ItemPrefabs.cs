using UnityEngine;

/// <summary>
/// The equipment and effect prefabs the gun and the bullet load: rifles and arms with their Reload
/// clip, bullets with their body and model, and the effects that clear themselves. Scopes and
/// bullet holes hold nothing the scripts use: the engine's blank prefab serves. No art.
/// </summary>
public static class ItemPrefabs
{
    public static void Register()
    {
        for (int i = 0; i < 5; i++)
        {
            Ui.Prefab(ResourcePath.RiflePath + "/Rifle_" + i, t =>
            {
                t.gameObject.AddComponent<GunScript>();
                Reload(t);
            });
            Ui.Prefab(ResourcePath.BulletPath + "/Bullet_" + i, Bullet);
        }
        for (int i = 0; i < 3; i++)
        {
            Ui.Prefab(ResourcePath.ArmPath + "/Arm_" + i, Reload);
        }
        Ui.Prefab(ResourcePath.EffectPrefabsPath + "/ReadyEffect", t => t.gameObject.AddComponent<AutoDestroyObject>().delayTime = 1f);
        Ui.Prefab(ResourcePath.EffectPrefabsPath + "/BulletHit_Brick", t => t.gameObject.AddComponent<AutoDestroyObject>().delayTime = 1f);
    }

    // A 1 s Reload clip: the raise lasts this long at speed 1.
    static void Reload(Transform t)
    {
        Animation animation = t.gameObject.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = "Reload", length = 1f };
        animation.AddClip(animation.clip, "Reload");
    }

    static void Bullet(Transform t)
    {
        t.gameObject.AddComponent<Rigidbody>();
        t.gameObject.AddComponent<BulletController>().bulletObject = Ui.Node(t, "BulletObject");
    }
}
