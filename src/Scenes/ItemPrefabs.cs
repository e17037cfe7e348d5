using System;
using UnityEngine;

/// <summary>
/// The equipment and effect prefabs the gun and the bullet load: rifles and arms with their Reload
/// clip, scopes, bullets with their body and model, bullet holes, and the effects that clear
/// themselves. No art.
/// </summary>
public static class ItemPrefabs
{
    // Seconds of the Reload clip: the raise lasts this long at speed 1.
    const float reloadLength = 1f;

    public static void Register()
    {
        for (int i = 0; i < 5; i++)
        {
            Add(ResourcePath.RiflePath + "/Rifle_" + i, t =>
            {
                t.gameObject.AddComponent<GunScript>();
                Reload(t);
            });
            Add(ResourcePath.ScopePath + "/Scope_" + i, t => { });
            Add(ResourcePath.BulletPath + "/Bullet_" + i, Bullet);
        }
        for (int i = 0; i < 3; i++)
        {
            Add(ResourcePath.ArmPath + "/Arm_" + i, Reload);
        }
        // Bullet holes stay on the board they mark.
        for (int i = 0; i < 5; i++)
        {
            Add(ResourcePath.BulletHolePath + "/default_bullethole_" + i, t => { });
        }
        Add(ResourcePath.EffectPrefabsPath + "/ReadyEffect", t => t.gameObject.AddComponent<AutoDestroyObject>().delayTime = 1f);
        Add(ResourcePath.EffectPrefabsPath + "/BulletHit_Brick", t => t.gameObject.AddComponent<AutoDestroyObject>().delayTime = 1f);
    }

    static void Add(string path, Action<Transform> build)
    {
        Host.AddPrefab(path, () =>
        {
            GameObject go = new GameObject(System.IO.Path.GetFileName(path));
            build(go.transform);
            return go;
        });
    }

    static void Reload(Transform t)
    {
        Animation animation = t.gameObject.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = "Reload", length = reloadLength };
        animation.AddClip(animation.clip, "Reload");
    }

    static void Bullet(Transform t)
    {
        t.gameObject.AddComponent<Rigidbody>();
        t.gameObject.AddComponent<BulletController>().bulletObject = Ui.Node(t, "BulletObject");
    }
}
