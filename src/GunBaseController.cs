/*
 * Manages a player's rifle: it swaps the rifle, scope, arm and bullet prefabs under their mount
 * points and fires bullets while counting the ammo left. Initialize sets the ammo count and shows
 * it. OnShoot spends one round and spawns a bullet from the player's shoot point, or from the
 * camera if there is none. It passes the bullet its velocity, wind and target, may refresh the
 * equipment, and then starts a short upward tilt. Each Change method unloads the old prefab by the
 * index stored in player.userInfo before overwriting that index, so the index must still name the
 * loaded item when the method is called.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunBaseController : MonoBehaviour
{
    float remainRecoveryBounceTime;
    /// <summary>
    /// Set to Time.time on every shot that goes through.
    /// </summary>
    float lastShootTime;

    /// <summary>
    /// Shots left in the stage; OnShoot refuses at zero or below, and a value of zero after its
    /// decrement marks the last bullet.
    /// </summary>
    public int remainBulletCount;

    public PlayerManager player;

    public Camera playerCamera;
    public Camera sightCamera;
    public PlayerManager playerManager;

    public GameObject gunResourceObject;
    public GameObject scopeResourceObject;
    public GameObject armResourceObject;
    public GameObject bulletResourceObject;

    public Transform riflePoint;
    public Transform scopePoint;
    public Transform armPoint;

    public GunScript muzzleEffectController;

    private void Awake()
    {

    }

    protected void Start()
    {

    }

    /// <summary>
    /// Looks up the child named "nowBullet" under the magazine UI, so a missing child throws a
    /// NullReferenceException here.
    /// </summary>
    public void Initialize(int stageTotalBulletCount)
    {
        remainBulletCount = stageTotalBulletCount;
        Common.InGmaeManager.magzineInfoUI.transform.Find("nowBullet").GetComponent<UILabel>().text = remainBulletCount.ToString();
    }

    protected void Update()
    {
        if (playerManager.playerState == PlayerActionState.FireZoomReady)
        {
            return;
        }
    }

    /// <summary>
    /// Returns false without any sound, vibration or bullet when out of ammo, otherwise true after
    /// spawning one bullet.
    /// </summary>
    public bool OnShoot(Vector3 hitPosition)
    {
        if (remainBulletCount <= 0)
        {
            return false;
        }

        if (Prefs.GetBoolean(PrefsKeys.Vibrate))
        {
            Vibration.Vibrate(100);
        }

        // Must run before ShotBullet so that the last-bullet flag below sees the new count.
        --remainBulletCount;

        SoundManager.Instance.PlaySFX(player.userInfo.GetEquipRifleData().shotSoundName);

        lastShootTime = Time.time;

        Transform shootPoint = playerCamera.transform;

        if (null != player.shootPosition)
        {
            shootPoint = player.shootPosition;
        }

        // The bullet prefab is chosen by the current bullet index and spawned one unit ahead of
        // the shoot point along its forward axis.
        GameObject bulletObject = Instantiate(Common.ResourceLoad("Prefabs/Bullet/" + GameDataBase.GetInstance().GetBulletData(player.userInfo.currentBulletIndex).prefName, FileType.prefab, true), shootPoint.position + shootPoint.forward, Quaternion.identity) as GameObject;

        bulletObject.transform.localScale = Vector3.one;

        BulletController bullet = bulletObject.GetComponent<BulletController>();

        bullet.bulletFollowCamera = player.bulletFollowCamera;


        // Facing a point further along the same forward axis gives the bullet the shoot point's
        // heading.
        bullet.transform.LookAt(shootPoint.position + shootPoint.forward * 2);

        Vector3 inVelocity = shootPoint.forward * Common.defaultFlyBulletSpeed; // 총구 방향
        // Wind is doubled and reduced by the equipped decrease; for example, wind (1,0,0) with a
        // decrease of 0.25 gives (1.5,0,0), and a decrease of 1 removes it.
        Vector3 windVector = Common.InGmaeManager.windVector * 2 * (1 - player.userInfo.GetDecreaseWindPower());

        bullet.ShotBullet(inVelocity, player.userInfo.GetAddBulletSpeed(), windVector, remainBulletCount == 0, hitPosition);

        // Equipment bookkeeping runs only offline with no multi-AI match, or on the local player's
        // own network turn; the weapon-change message is sent only when connected on that turn and
        // the default bullet actually changed.
        if ((!NetworkManager.Instance.isConnected && !MultiAIManager.Instance.isMultiAIStart) || NetworkManager.Instance.isMyTurn)
        {
            Common.mainUserInfo.UpdateEquipItem();
            var isChangeDefaltBullet = Common.mainUserInfo.ChangeDefaltBullet();
            Common.InGmaeManager.isChangeDefaltBullet = isChangeDefaltBullet;
            if(NetworkManager.Instance.isConnected && NetworkManager.Instance.isMyTurn)
            {
                if(isChangeDefaltBullet )
                {
                    Common.InGmaeManager.SendChangeWeapon();
                }
            }
            Common.InGmaeManager.CheckWeaponRepairAlert();
        }


        StartCoroutine(UpRotate());
        return true;
    }

    /// <summary>
    /// Rotates about the local left axis at 20 degrees per second for about 0.3 seconds, roughly 6
    /// degrees, then sets the world rotation to identity; rapid shots run several of these at once
    /// and their tilts add up.
    /// </summary>
    IEnumerator UpRotate()
    {
        float currentTime = 0;
        while(currentTime < 0.3f)
        {
            transform.Rotate(Vector3.left, Time.deltaTime * 20f) ;
            currentTime += Time.deltaTime;
            yield return null;
        }
        transform.rotation =  Quaternion.identity;
    }

    public void ChangeRifle(int index)
    {
        if (null != gunResourceObject)
        {
            Common.ResourceUnload("Prefabs/Rifle/" + GameDataBase.GetInstance().GetRifleData(player.userInfo.currentRiffleIndex).prefName);

            Destroy(gunResourceObject);
        }

        RifleData rifleData = GameDataBase.GetInstance().GetRifleData(index);

        gunResourceObject = Common.ResourceLoad("Prefabs/Rifle/" + rifleData.prefName, FileType.prefab, true) as GameObject;

        // The loaded prefab reference is replaced by its clone parented to riflePoint, and the
        // local transform is reset so it sits exactly on the mount.
        gunResourceObject = Instantiate(gunResourceObject, riflePoint) as GameObject;
        gunResourceObject.transform.localRotation = Quaternion.identity;
        gunResourceObject.transform.localPosition = Vector3.zero;
        gunResourceObject.transform.localScale = Vector3.one;

        player.userInfo.currentRiffleIndex = index;

        // Taken from the new clone's children; it is null if the rifle prefab has no GunScript.
        muzzleEffectController = gunResourceObject.GetComponentInChildren<GunScript>();
    }

    public void ChangeScope(int index)
    {
        if (null != scopeResourceObject)
        {
            Common.ResourceUnload("Prefabs/Scope/" + GameDataBase.GetInstance().GetScopeData(player.userInfo.currentScopeIndex).prefName);

            Destroy(scopeResourceObject);
        }

        ScopeData scopeData = GameDataBase.GetInstance().GetScopeData(index);

        scopeResourceObject = Common.ResourceLoad("Prefabs/Scope/" + scopeData.prefName, FileType.prefab, true) as GameObject;

        scopeResourceObject = Instantiate(scopeResourceObject, Vector3.zero, Quaternion.identity, scopePoint) as GameObject;
        scopeResourceObject.transform.localRotation = Quaternion.identity;
        scopeResourceObject.transform.localPosition = Vector3.zero;
        scopeResourceObject.transform.localScale = Vector3.one;

        player.userInfo.currentScopeIndex = index;
        // Field of view falls as scope zoom rises; for example, a default of 60 with a zoom of 40
        // gives 20.
        sightCamera.fieldOfView = Common.defaultZoomValue - scopeData.zoom;
    }

    public void ChangeArm(int index)
    {
        if (null != armResourceObject)
        {
            Common.ResourceUnload("Prefabs/Arm/" + GameDataBase.GetInstance().GetArmData(player.userInfo.currentArmIndex).prefName);

            Destroy(armResourceObject);
        }

        ArmData armData = GameDataBase.GetInstance().GetArmData(index);

        armResourceObject = Common.ResourceLoad("Prefabs/Arm/" + armData.prefName, FileType.prefab, true) as GameObject;

        armResourceObject = Instantiate(armResourceObject, Vector3.zero, Quaternion.identity, armPoint) as GameObject;
        armResourceObject.transform.localRotation = Quaternion.identity;
        armResourceObject.transform.localPosition = Vector3.zero;
        armResourceObject.transform.localScale = Vector3.one;

        player.userInfo.currentArmIndex = index;
    }

    /// <summary>
    /// Loads the new bullet prefab now but keeps no reference to it; OnShoot loads it again by path
    /// on each shot.
    /// </summary>
    public void ChangeBullet(int index)
    {
        Common.ResourceUnload("Prefabs/Bullet/" + GameDataBase.GetInstance().GetBulletData(Common.mainUserInfo.currentBulletIndex).prefName);
        player.userInfo.currentBulletIndex = index;

        Common.ResourceLoad("Prefabs/Bullet/" + GameDataBase.GetInstance().GetBulletData(index).prefName, FileType.prefab, true);
    }

    Queue<GameObject> bulletHoleQueue = new Queue<GameObject>();
}
