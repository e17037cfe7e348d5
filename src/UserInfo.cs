using System;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's save: level, money, stage progress, equipment and items. Serializable because the
/// cloud save sends it whole (Serializer); kept locally under one key as the same serialized text.
/// </summary>
[Serializable]
public class UserInfo
{
    const string SaveKey = "UserInfo";

    public ObscuredInt level;
    public ObscuredInt expValue;
    public ObscuredInt gold;
    public ObscuredInt cash;

    /// <summary>
    /// Index of the highest open stage; the stages below it are cleared.
    /// </summary>
    public ObscuredInt currentStageIndex;
    /// <summary>
    /// Best medal per stage index; MedalType.Size when not cleared.
    /// </summary>
    public MedalType[] currentMedalTypes;
    /// <summary>
    /// Best score per time-race mode (SingleModeData.index).
    /// </summary>
    public int[] singleModeBestScore;

    public ObscuredInt currentRiffleIndex;
    public ObscuredInt currentScopeIndex;
    public ObscuredInt currentBulletIndex;
    public ObscuredInt currentArmIndex;

    /// <summary>
    /// Per rifle: durability in percent, -1 when not owned.
    /// </summary>
    public int[] riffleDurability;
    public bool[] scope;
    /// <summary>
    /// Per bullet: bullets left, -1 when not owned. Bullet 0 is the default bullet and never runs out.
    /// </summary>
    public int[] bulletCount;
    public bool[] arm;
    /// <summary>
    /// Per package (PackageData.index): bought.
    /// </summary>
    public bool[] package;

    public ObscuredInt noWindItemCount;
    public ObscuredInt zoomItemCount;

    public ObscuredString userUUID;
    public ObscuredString countryCode;

    DateTime showRewardVideoTime = DateTime.MinValue;
    DateTime saveDateTime = DateTime.MinValue;

    /// <summary>
    /// A new player: level 1, no money, stage 0, the item tables' first rifle, scope, bullet and arm
    /// (the starting kit of SettingContainer.OnInitItem) and the data's starting help items.
    /// </summary>
    public UserInfo()
    {
        GameDataBase data = GameDataBase.GetInstance();

        level = 1;
        currentMedalTypes = new MedalType[data.stageDatase.Count];
        Array.Fill(currentMedalTypes, MedalType.Size);
        singleModeBestScore = new int[data.singleModeDatase.Count];

        riffleDurability = new int[Common.maxItemCount];
        Array.Fill(riffleDurability, -1);
        bulletCount = new int[Common.maxItemCount];
        Array.Fill(bulletCount, -1);
        scope = new bool[Common.maxItemCount];
        arm = new bool[Common.maxItemCount];
        riffleDurability[0] = 100;
        bulletCount[0] = 100;
        scope[0] = true;
        arm[0] = true;

        package = new bool[data.packageDatase.Count];

        noWindItemCount = data.noWindItemInit;
        zoomItemCount = data.zoomItemInit;

        userUUID = "";
        countryCode = "UN";
    }

    public void SaveData()
    {
        EncryptedPlayerPrefs.SetString(SaveKey, Serializer.ObjectToStringSerialize(this));
    }

    /// <summary>
    /// Takes the stored save, if any; a new player keeps the defaults. Arrays saved shorter than
    /// the current data (stages or items added since) keep their new slots' defaults.
    /// </summary>
    public void LoadData()
    {
        string saved = EncryptedPlayerPrefs.GetString(SaveKey, "");
        if (saved.Length == 0)
            return;

        UserInfo loaded = Serializer.Deserialize<UserInfo>(saved);
        foreach (FieldInfo field in typeof(UserInfo).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            Array current = field.GetValue(this) as Array;
            Array stored = field.GetValue(loaded) as Array;
            if (current != null && stored != null && stored.Length < current.Length)
                Array.Copy(stored, current, stored.Length);
            else
                field.SetValue(this, field.GetValue(loaded));
        }
    }

    /// <summary>
    /// Adds gold (a negative value spends it) and saves; reason is the caller's tag for the change.
    /// </summary>
    public void SetUserGold(int addValue, string reason)
    {
        gold = (int)gold + addValue;
        SaveData();
    }

    /// <summary>
    /// Adds cash (diamonds; a negative value spends them) and saves.
    /// </summary>
    public void SetUserCash(int addValue, string reason)
    {
        cash = (int)cash + addValue;
        SaveData();
    }

    public DateTime GetShowRewardVideoTime()
    {
        return showRewardVideoTime;
    }

    public void SetShowRewardVideoTime(DateTime dateTime)
    {
        showRewardVideoTime = dateTime;
    }

    public DateTime GetSaveDateTime()
    {
        return saveDateTime;
    }

    public void SetSaveDateTime(DateTime dateTime)
    {
        saveDateTime = dateTime;
    }

    public int GetTotalSingleModeScore()
    {
        int total = 0;
        foreach (int score in singleModeBestScore)
            total += score;
        return total;
    }

    public RifleData GetEquipRifleData()
    {
        return GameDataBase.GetInstance().GetRifleData(currentRiffleIndex);
    }

    BulletData GetEquipBulletData()
    {
        return GameDataBase.GetInstance().GetBulletData(currentBulletIndex);
    }

    /// <summary>
    /// The rifle's and the bullet's power together (speeds up the flight).
    /// </summary>
    public float GetAddBulletSpeed()
    {
        return GetEquipRifleData().power + GetEquipBulletData().power;
    }

    public float GetAddReloadSpeed()
    {
        return GetEquipRifleData().reloadSpeed;
    }

    /// <summary>
    /// Share of the wind the bullet ignores, 0..1.
    /// </summary>
    public float GetDecreaseWindPower()
    {
        return GetEquipBulletData().decreaseWind;
    }

    /// <summary>
    /// Wear of one shot: the rifle loses its useDurability, a special bullet one bullet.
    /// </summary>
    public void UpdateEquipItem()
    {
        int rifle = currentRiffleIndex;
        riffleDurability[rifle] = Math.Max(0, riffleDurability[rifle] - GetEquipRifleData().useDurability);

        int bullet = currentBulletIndex;
        if (bullet != 0 && bulletCount[bullet] > 0)
            bulletCount[bullet]--;
    }

    /// <summary>
    /// When the special bullets are used up they are no longer owned and the default bullet is
    /// equipped again; true if that happened.
    /// </summary>
    public bool ChangeDefaltBullet()
    {
        int bullet = currentBulletIndex;
        if (bullet == 0 || bulletCount[bullet] > 0)
            return false;

        bulletCount[bullet] = -1;
        currentBulletIndex = 0;
        return true;
    }
}
