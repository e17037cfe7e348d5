/*
 * Holds the game's static data tables and ad and store settings, loaded from the Data/data text
 * asset. Callers reach one shared object through GetInstance, call Initialize to empty the tables,
 * then call LoadData to parse the JSON into typed records keyed by their index. LoadData fills
 * StringDatabase first, because the menu-limited rows look up their texts through it. After
 * loading, the Get methods and the level and experience helpers read those tables. The
 * cross-promotion banners are built in code rather than read from the JSON.
 */
using Assets.Scripts.Util;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class GameDataBase
{
    /// <summary>
    /// Creates the shared instance on the first call and returns that same object on every later
    /// call. Nothing is loaded here, so LoadData must run before any table is read.
    /// </summary>
    public static GameDataBase GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameDataBase();
        }

        return _instance;
    }

    /// <summary>
    /// Reads the columns that every item kind shares from one JSON row. The rifle, scope, bullet,
    /// arm and help-item loops call it first and then read their own columns from the same row. The
    /// JSON keys such as "prefab" and "limitlevel" differ from the field names, so renaming a
    /// column needs a change here.
    /// </summary>
    void LoadPubItemData(ItemData itemData, JsonData jsonData)
    {
        itemData.index = (int)jsonData["index"];
        itemData.name = (string)jsonData["name"];
        itemData.prefName = (string)jsonData["prefab"];
        itemData.gold = (int)jsonData["gold"];
        itemData.dia = (int)jsonData["dia"];
        itemData.limitLevel = (int)jsonData["limitlevel"];
    }

    /// <summary>
    /// Empties every table so that LoadData can run again. Each table is filled with
    /// Dictionary.Add, which throws on an existing key, so a second load without this would fail on
    /// the first duplicate index. singleMiniDatase is set to null rather than cleared.
    /// </summary>
    public void Initialize()
    {
        // 리스트 초기화
        stageDatase.Clear();
        singleModeDatase.Clear();
        rifleDatase.Clear();
        scopeDatase.Clear();
        bulletDatase.Clear();
        armDatase.Clear();
        helpItemDatase.Clear();
        levelDatase.Clear();
        shopDatase.Clear();
        menuLimitedDatase.Clear();
        packageDatase.Clear();
        crossMainBannerDatas.Clear();
        singleMiniDatase = null;
    }
    /// <summary>
    /// Passes the already parsed root to StringDatabase, so the language table comes from the same
    /// document. On failure it logs an error and returns, and its caller carries on either way.
    /// </summary>
    public void InitializeStringData(JsonData jsonData) {

        if (!StringDatabase.Initialize(jsonData))
        {
            Debug.LogError("Faild init StringDatabase.");
            return;
        }
        Debug.Log("Complete load StringDatabase.");
    }
    /// <summary>
    /// Parses the asset once and reads each section in a fixed order. The string data must come
    /// first: the MenuLimitedData section resolves its title and message through
    /// StringDatabase.GetString, and without it those fields would come out as the not-found
    /// placeholder. A missing section or column, or a value of the wrong JSON type, makes the
    /// matching read or cast throw.
    /// </summary>
    public void LoadData()
    {
        JsonData jsonData = JsonMapper.ToObject((Resources.Load("Data/data") as TextAsset).text);
        InitializeStringData(jsonData);

        marketUrl = (string)jsonData["init"]["googleStoreUrl"];
        // The device language from Common.GetDeviceLangByAds goes between the configured base
        // value and the fixed screen parameter.
        crossPromotionURL = (string)jsonData["init"]["crossPromotionURL_AOS"] + Common.GetDeviceLangByAds() + "&screen=col";

        timePerRewardVideo = (int)jsonData["init"]["timePerRewardVideo"];
        rewardVideoPrice = (int)jsonData["init"]["rewardVideoPrice"];

        interstitialAdGameCount = (int)jsonData["init"]["interstitialAdGameCount"];

        moreGameURL = (string)jsonData["init"]["moreGameURL"];

        admob_Android_Banner = (string)jsonData["init"]["admob_Android_Banner"];
        admob_Android_Interstitial = (string)jsonData["init"]["admob_Android_Interstitial"];
        admob_IOS_Banner = (string)jsonData["init"]["admob_IOS_Banner"];
        admob_IOS_Interstitial = (string)jsonData["init"]["admob_IOS_Interstitial"];

        // These ids are stored as JSON numbers and turned into strings here, so the data must hold
        // them as integers for the int cast to succeed.
        unityAds_Android = ((int)jsonData["init"]["unityAds_Android"]).ToString();
        unityAds_Android_Placement = (string)jsonData["init"]["unityAds_Android_Placement"];
        unityAds_IOS = ((int)jsonData["init"]["unityAds_IOS"]).ToString();
        unityAds_IOS_Placement = (string)jsonData["init"]["unityAds_IOS_Placement"];

        adColony_Android_AppID = (string)jsonData["init"]["adColony_Android_AppID"];
        adColony_Android_ZoneID = (string)jsonData["init"]["adColony_Android_ZoneID"];
        adColony_IOS_AppID = (string)jsonData["init"]["adColony_IOS_AppID"];
        adColony_IOS_ZoneID = (string)jsonData["init"]["adColony_IOS_ZoneID"];

        vungle_Android = (string)jsonData["init"]["vungle_Android"];
        vungle_IOS = (string)jsonData["init"]["vungle_IOS"];

        velrovoGameID = ((int)jsonData["init"]["velrovoGameID"]).ToString();
        velrovoGameID_URL = (string)jsonData["init"]["velrovoGameID_URL"];

        // These are the starting counts for the two helper items, read straight from the init
        // section.
        noWindItemInit = (int)jsonData["init"]["noWindItemInit"];
        zoomItemInit = (int)jsonData["init"]["zoomItemInit"];

        // 스테이지 데이터
        JsonData stageDataArray = jsonData["StageData"];
        for (int i = 0; i < stageDataArray.Count; i++)
        {
            StageData stageData = new StageData();

            JsonData stageJsonData = stageDataArray[i];

            stageData.index = (int)stageJsonData["index"];
            stageData.stageName = (string)stageJsonData["name"];
            stageData.stagePrefName = (string)stageJsonData["prefab"];

            stageData.distStart = (int)stageJsonData["dist_start"];
            stageData.distEnd = (int)stageJsonData["dist_end"];

            stageData.cradleIndex = (int)stageJsonData["cradleIndex"];
            stageData.mapSceneName = (string)stageJsonData["mapname"];

            stageData.rewardGold0 = (int)stageJsonData["reward_gold0"];
            stageData.rewardGold1 = (int)stageJsonData["reward_gold1"];
            stageData.rewardGold2 = (int)stageJsonData["reward_gold2"];

            stageData.rewardExp = (int)stageJsonData["reward_exp"];

            stageData.score0 = (int)stageJsonData["score0"];
            stageData.score1 = (int)stageJsonData["score1"];
            stageData.score2 = (int)stageJsonData["score2"];

            stageData.limitBullet = (int)stageJsonData["limit_bullet"];
            stageData.limitTime = (int)stageJsonData["limit_time"];

            // Any nonzero is_rush value counts as rush mode, not only 1.
            stageData.isRushMode = ((int)stageJsonData["is_rush"] == 0 ? false : true);
            // Wind is stored in tenths: wind_min 25 and wind_max 40 become 2.5 and 4.0.
            stageData.windMin = (int)stageJsonData["wind_min"] / 10f;
            stageData.windMax = (int)stageJsonData["wind_max"] / 10f;

            stageDatase.Add(stageData.index, stageData);
        }

        // SingleMode 스테이지 데이터
        JsonData singleModeDataArray = jsonData["SingleModeData"];
        for (int i = 0; i < singleModeDataArray.Count; i++)
        {
            SingleModeData singleModeData = new SingleModeData();

            JsonData singleModeJsonData = singleModeDataArray[i];

            singleModeData.index = (int)singleModeJsonData["index"];
            singleModeData.stagePrefName = (string)singleModeJsonData["prefab"];

            singleModeData.distStart = (int)singleModeJsonData["dist_start"];
            singleModeData.distEnd = (int)singleModeJsonData["dist_end"];

            singleModeData.mapSceneName = (string)singleModeJsonData["mapname"];

            singleModeData.limitBullet = (int)singleModeJsonData["limit_bullet"];
            singleModeData.limitTime = (int)singleModeJsonData["limit_time"];

            singleModeData.windMin = (int)singleModeJsonData["wind_min"] / 10f;
            singleModeData.windMax = (int)singleModeJsonData["wind_max"] / 10f;

            singleModeData.limitStage = (int)singleModeJsonData["limit_stage"];

            singleModeDatase.Add(singleModeData.index, singleModeData);
        }

        // Mini mode keeps a single record. Each row overwrites singleMiniDatase, so with several
        // rows only the last is kept. With no rows the field keeps its previous value, which is
        // null after Initialize.
        JsonData singleMiniDataArray = jsonData["SingleMiniData"];
        for (int i = 0; i < singleMiniDataArray.Count; i++)
        {
            SingleModeData singleModeData = new SingleModeData();

            JsonData singleModeJsonData = singleMiniDataArray[i];

            singleModeData.index = (int)singleModeJsonData["index"];
            singleModeData.stagePrefName = (string)singleModeJsonData["prefab"];

            singleModeData.distStart = (int)singleModeJsonData["dist_start"];
            singleModeData.distEnd = (int)singleModeJsonData["dist_end"];

            singleModeData.mapSceneName = (string)singleModeJsonData["mapname"];

            singleModeData.limitBullet = (int)singleModeJsonData["limit_bullet"];
            singleModeData.limitTime = (int)singleModeJsonData["limit_time"];

            singleModeData.windMin = (int)singleModeJsonData["wind_min"] / 10f;
            singleModeData.windMax = (int)singleModeJsonData["wind_max"] / 10f;

            singleModeData.limitStage = (int)singleModeJsonData["limit_stage"];

            singleMiniDatase = singleModeData;
        }

        // 라이플 데이터
        JsonData rifleDataArray = jsonData["RifleData"];
        for (int i = 0; i < rifleDataArray.Count; i++)
        {
            RifleData rifleData = new RifleData();

            JsonData dataJson = rifleDataArray[i];
            LoadPubItemData(rifleData, dataJson);

            rifleData.shotSoundName = (string)dataJson["shotsoundname"];
            rifleData.durability = (int)dataJson["durability"];
            // These columns are in hundredths: power 150 becomes 1.5, and reloadspeed 80 becomes
            // 0.8.
            rifleData.power = (int)dataJson["power"] / 100f;
            rifleData.reloadSpeed = (int)dataJson["reloadspeed"] / 100f;
            rifleData.useDurability = (int)dataJson["usedurability"];

            rifleData.repairDurabilityGold = (int)dataJson["repairdurabilitygold"];
            rifleData.repairDurabilityDia = (int)dataJson["repairdurabilitydia"];

            rifleDatase.Add(rifleData.index, rifleData);
        }

        // 스코프 데이터
        JsonData scopeDataArray = jsonData["ScopeData"];
        for (int i = 0; i < scopeDataArray.Count; i++)
        {
            ScopeData scopeData = new ScopeData();

            JsonData dataJson = scopeDataArray[i];
            LoadPubItemData(scopeData, dataJson);

            // Zoom is stored in tenths, so 35 becomes 3.5.
            scopeData.zoom = (int)dataJson["zoom"] / 10f;

            scopeDatase.Add(scopeData.index, scopeData);
        }

        // 탄데이터
        JsonData bulletDataArray = jsonData["BulletData"];
        for (int i = 0; i < bulletDataArray.Count; i++)
        {
            BulletData bulletData = new BulletData();

            JsonData dataJson = bulletDataArray[i];
            LoadPubItemData(bulletData, dataJson);

            // decwind and power are in hundredths, so decwind 20 becomes 0.2.
            bulletData.decreaseWind = (int)dataJson["decwind"] / 100f;
            bulletData.power = (int)dataJson["power"] / 100f;
            bulletData.count = (int)dataJson["count"];

            bulletDatase.Add(bulletData.index, bulletData);
        }

        // 팔(방어구)데이터
        JsonData armDataArray = jsonData["ArmData"];
        for (int i = 0; i < armDataArray.Count; i++)
        {
            ArmData armData = new ArmData();

            JsonData dataJson = armDataArray[i];
            LoadPubItemData(armData, dataJson);

            // The win and lose bonuses are in hundredths, so losebonus 10 becomes 0.1.
            armData.loseBonus = (int)dataJson["losebonus"] / 100f;
            armData.winBonus = (int)dataJson["winbonus"] / 100f;

            armDatase.Add(armData.index, armData);
        }

        // 도움 아이템데이터
        JsonData helpItemDataArray = jsonData["HelpItemData"];
        for (int i = 0; i < helpItemDataArray.Count; i++)
        {
            HelpItemData helpItemData = new HelpItemData();

            JsonData dataJson = helpItemDataArray[i];
            LoadPubItemData(helpItemData, dataJson);

            helpItemData.count = (int)dataJson["count"];

            helpItemDatase.Add(helpItemData.index, helpItemData);
        }

        // 경험치 데이터
        JsonData levelDataArray = jsonData["LevelData"];
        for (int i = 0; i < levelDataArray.Count; i++)
        {
            LevelData data = new LevelData();

            JsonData dataJson = levelDataArray[i];
            // Levels are keyed by the row's index column. IsMaxLevel and DisplayNextExp look up
            // the keys Count and Count - 1, so they rely on levels numbered 1 through Count
            // without gaps.
            data.level = (int)dataJson["index"];
            data.exp = (int)dataJson["exp"];

            levelDatase.Add(data.level, data);
        }

        // 상점 데이터
        JsonData shopDataArray = jsonData["ShopData"];
        for (int i = 0; i < shopDataArray.Count; i++)
        {
            ShopData shopData = new ShopData();
            
            JsonData dataJson = shopDataArray[i];

            shopData.index = (int)dataJson["index"];
            // The type string must match a ShopData.ChargeType member name for EnumUtil to parse
            // it.
            shopData.type = EnumUtil<ShopData.ChargeType>.Parse((string)dataJson["type"]);
            shopData.value = (int)dataJson["value"];
            shopData.bonus = (int)dataJson["bonus"];
            shopData.price = (int)dataJson["price"];
            shopData.localPrice = (string)dataJson["localPrice"];
            // Only a show value of exactly 1 makes the item visible. Any other number hides it,
            // unlike is_rush, where any nonzero value counts.
            shopData.isShow = (int)dataJson["show"] == 1;
            shopData.itemId= (string)dataJson["item_id"];
            // GetShopDataByItemID walks the keys 0 through Count - 1, so shop rows are expected to
            // use the indices 0 to Count - 1.
            shopDatase.Add(shopData.index, shopData);
        }

        // Writes the whole parsed document to the log.
        Debug.Log(jsonData.ToString());



        // 패키지(한정상품) 데이터
        JsonData packageArray = jsonData["PackageData"];
        for (int i = 0; i < packageArray.Count; i++)
        {
            PackageData packageData = new PackageData();

            JsonData dataJson = packageArray[i];

            packageData.index = (int)dataJson["index"];
            packageData.winditemvalue= (int)dataJson["winditemvalue"];
            packageData.zoomitemvalue = (int)dataJson["zoomitemvalue"];
            packageData.goldvalue= (int)dataJson["goldvalue"];
            packageData.cashvalue= (int)dataJson["cashvalue"];
            packageData.price = (int)dataJson["price"];
            packageData.localPrice = (string)dataJson["localPrice"];
            packageData.isShow = (int)dataJson["show"] == 1;
            packageData.itemId = (string)dataJson["item_id"];
            packageData.purchasePossibleCount= (int)dataJson["purchasePossibleCount"];

            // GetPackageDataByItemID also walks the keys 0 through Count - 1, so package indices
            // are expected to start at 0 without gaps.
            packageDatase.Add(packageData.index, packageData);
        }

        // 특정 메뉴 한정 상품
        JsonData menuLimitedDataArray = jsonData["MenuLimitedData"];
        for (int i = 0; i < menuLimitedDataArray.Count; i++)
        {
            MenuLimitedData menuLimitedData = new MenuLimitedData();

            JsonData dataJson = menuLimitedDataArray[i];

            menuLimitedData.index = (int)dataJson["index"];
            // The type string must name a GamePlayMode member.
            menuLimitedData.type = EnumUtil<GamePlayMode>.Parse((string)dataJson["type"]);
            menuLimitedData.level = (int)dataJson["level"];
            menuLimitedData.title = StringDatabase.GetString((string)dataJson["title"]);
            menuLimitedData.message = StringDatabase.GetString((string)dataJson["message"]);

            // This table is keyed by the play mode's integer value, not by the row index. Only one
            // row per mode can exist; a second row for the same mode throws on Add.
            menuLimitedDatase.Add((int)menuLimitedData.type, menuLimitedData);
        }

        // The banners are added after the JSON sections. Initialize clears them, so reloading does
        // not collide on their fixed keys.
        AddCrossMainBannerData();

        Debug.Log("Load complete. (game data)");
    }

    /// <summary>
    /// Looks the item up through the dictionary indexer. An index missing from the table throws
    /// KeyNotFoundException instead of reaching the null check. The other Get methods that take an
    /// index or a play mode follow the same pattern.
    /// </summary>
    public RifleData GetRifleData(int index)
    {
        RifleData rifleData = rifleDatase[index];
        if (rifleData == null)
            Debug.Log("Not found rifle data. : " + index);

        return rifleData;
    }
    public ScopeData GetScopeData(int index)
    {
        ScopeData scopeData = scopeDatase[index];
        if (scopeData == null)
            Debug.Log("Not found scope data. : " + index);

        return scopeData;
    }
    public ArmData GetArmData(int index)
    {
        ArmData armData = armDatase[index];
        if (armData == null)
            Debug.Log("Not found arm data. : " + index);

        return armData;
    }
    public BulletData GetBulletData(int index)
    {
        BulletData bulletData = bulletDatase[index];
        if (bulletData == null)
            Debug.Log("Not found bullet data. : " + index);

        return bulletData;
    }
    public HelpItemData GetHelpItemData(int index)
    {
        HelpItemData data = helpItemDatase[index];
        if (data == null)
            Debug.Log("Not found helpItem data. : " + index);

        return data;
    }
    /// <summary>
    /// Reads the entry keyed by the table's count, which is the last level when levels run 1 to N.
    /// With 30 levels, a level of 30 or 31 gives true and 29 gives false.
    /// </summary>
    public bool IsMaxLevel(int level)
    {
        bool result = false;

        if (levelDatase[levelDatase.Count].level <= level)
        {
            result = true;
        }

        return result;
    }
    /// <summary>
    /// Returns the progress inside the current level: the total exp minus the threshold stored for
    /// that level. If level 3 holds 300 and the player has 350, this returns 50.
    /// </summary>
    public float DisplayExp(int level, int exp)
    {
        return (exp - levelDatase[level].exp);
    }
    /// <summary>
    /// Returns the exp span of the current level, which is the next threshold minus this one. At or
    /// past the last level it returns the final span again, so it never reads a key beyond the
    /// table. With 10 levels, level 4 gives exp[5] - exp[4], and level 10 gives exp[10] - exp[9].
    /// </summary>
    public float DisplayNextExp(int level)
    {
        if (levelDatase.Count <= level)
        {
            return (levelDatase[levelDatase.Count].exp - levelDatase[levelDatase.Count - 1].exp); 
            
        }
        return (levelDatase[level + 1].exp - levelDatase[level].exp);
    }

    /// <summary>
    /// The key is the same integer form of the mode that LoadData used when filling the table.
    /// </summary>
    public MenuLimitedData GetMenuLimitedData(GamePlayMode gamePlayMode)
    {
        MenuLimitedData data = menuLimitedDatase[(int)gamePlayMode];
        if (data == null)
            Debug.Log("Not found helpItem data. : " + (int)gamePlayMode);
        return data;
    }

    /// <summary>
    /// Searches linearly, comparing item ids. It returns the first row whose itemId matches, or
    /// null when none does.
    /// </summary>
    public ShopData GetShopDataByItemID(string itemId)
    {
        for (int i = 0;i < shopDatase.Count;i++) {
            if (shopDatase[i].itemId == itemId)
            {
                return shopDatase[i];
            }
        }
        return null;
    }

    public PackageData GetPackageDataByItemID(string itemId)
    {
        for (int i = 0; i < packageDatase.Count; i++)
        {
            if (packageDatase[i].itemId == itemId)
            {
                return packageDatase[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Builds the four cross-promotion banners. Each icon name is a fixed prefix plus the enum
    /// name, so the Military entry gets "cross_banner_icon_Military". The keys 0 to 3 are not in
    /// the order of the blocks: Archery is 1 and SlingShot is 2. Lookups match on type, so only the
    /// contiguous range 0 to 3 matters.
    /// </summary>
    private void AddCrossMainBannerData() {

        // MILITARY SHOOTING KING
        {
            CrossMainBannerData crossMainBannerData = new CrossMainBannerData();
            crossMainBannerData.type = CrossMainBannerType.Military;
            crossMainBannerData.iconName = "cross_banner_icon_" + CrossMainBannerType.Military;
            crossMainBannerData.titleName_1 = "MILITARY";
            crossMainBannerData.titleName_2 = "SHOOTING KING";

            crossMainBannerData.market_google_url = "market://details?id=com.example.mshotingking";
            crossMainBannerData.market_apple_url = "itms-apps://itunes.apple.com/app/id0000000001";

            crossMainBannerDatas.Add(0, crossMainBannerData);
        }

        // SLING SHOT CHAMPIONSHIP
        {
            CrossMainBannerData crossMainBannerData = new CrossMainBannerData();
            crossMainBannerData.type = CrossMainBannerType.SlingShot;
            crossMainBannerData.iconName = "cross_banner_icon_" + CrossMainBannerType.SlingShot;
            crossMainBannerData.titleName_1 = "SLING SHOT";
            crossMainBannerData.titleName_2 = "CHAMPIONSHIP";

            crossMainBannerData.market_google_url = "market://details?id=com.example.slingshot";
            crossMainBannerData.market_apple_url = "itms-apps://itunes.apple.com/app/id0000000002";

            crossMainBannerDatas.Add(2, crossMainBannerData);
        }

        // ARCHERY BIG MATCH
        {
            CrossMainBannerData crossMainBannerData = new CrossMainBannerData();
            crossMainBannerData.type = CrossMainBannerType.Archery;
            crossMainBannerData.iconName = "cross_banner_icon_" + CrossMainBannerType.Archery;
            crossMainBannerData.titleName_1 = "ARCHERY BIG MATCH";
            // An empty second title leaves this banner with a single title line.
            crossMainBannerData.titleName_2 = "";

            crossMainBannerData.market_google_url = "market://details?id=com.example.archerybigm";
            crossMainBannerData.market_apple_url = "itms-apps://itunes.apple.com/app/id0000000003";

            crossMainBannerDatas.Add(1, crossMainBannerData);
        }

        // SHOOTING KING 1
        {
            CrossMainBannerData crossMainBannerData = new CrossMainBannerData();
            crossMainBannerData.type = CrossMainBannerType.ShootingKing;
            crossMainBannerData.iconName = "cross_banner_icon_" + CrossMainBannerType.ShootingKing;
            crossMainBannerData.titleName_1 = "SHOOTING KING";
            crossMainBannerData.titleName_2 = "";
            
            crossMainBannerData.market_google_url = "market://details?id=com.example.shotingking";
            crossMainBannerData.market_apple_url = "itms-apps://itunes.apple.com/app/id0000000004";

            crossMainBannerDatas.Add(3, crossMainBannerData);
        }
    }
    /// <summary>
    /// Scans the keys 0 through Count - 1 and compares each banner's type. It returns null when no
    /// banner has the given type, and it throws if the keys stop being contiguous from 0.
    /// </summary>
    public CrossMainBannerData GetCrossMainBannerData(CrossMainBannerType type)
    {
        for (int i = 0;i < crossMainBannerDatas.Count;i++) {
            if (crossMainBannerDatas[i].type == type) {
                return crossMainBannerDatas[i];
            }
        }
        return null;
    }


    /// <summary>
    /// LoadData fills these tables. Each is keyed by the row's index column, except
    /// menuLimitedDatase, which is keyed by play mode.
    /// </summary>
    public Dictionary<int, StageData> stageDatase = new Dictionary<int, StageData>();
    public Dictionary<int, SingleModeData> singleModeDatase = new Dictionary<int, SingleModeData>();
    public Dictionary<int, RifleData> rifleDatase = new Dictionary<int, RifleData>();
    public Dictionary<int, ScopeData> scopeDatase = new Dictionary<int, ScopeData>();
    public Dictionary<int, BulletData> bulletDatase = new Dictionary<int, BulletData>();
    public Dictionary<int, ArmData> armDatase = new Dictionary<int, ArmData>();
    public Dictionary<int, HelpItemData> helpItemDatase = new Dictionary<int, HelpItemData>();
    public Dictionary<int, LevelData> levelDatase = new Dictionary<int, LevelData>();
    public Dictionary<int, ShopData> shopDatase = new Dictionary<int, ShopData>();
    public Dictionary<int, MenuLimitedData> menuLimitedDatase = new Dictionary<int, MenuLimitedData>();
    public Dictionary<int, PackageData> packageDatase = new Dictionary<int, PackageData>();

    /// <summary>
    /// Starts as an empty record and becomes null after Initialize until LoadData reads a mini row.
    /// </summary>
    public SingleModeData singleMiniDatase = new SingleModeData();

    public Dictionary<int, CrossMainBannerData> crossMainBannerDatas = new Dictionary<int, CrossMainBannerData>();

    static GameDataBase _instance;

    public int timePerRewardVideo;
    public int rewardVideoPrice;
    public int interstitialAdGameCount;

    public int noWindItemInit;
    public int zoomItemInit;

    /// <summary>
    /// These stay empty until LoadData reads them from the init section.
    /// </summary>
    public string marketUrl = "";
    public string moreGameURL ="";
    public string crossPromotionURL = "";

    public string admob_Android_Banner = "";
    public string admob_Android_Interstitial = "";
    public string admob_IOS_Banner = "";
    public string admob_IOS_Interstitial = "";

    public string unityAds_Android = "";
    public string unityAds_Android_Placement = "";
    public string unityAds_IOS = "";
    public string unityAds_IOS_Placement = "";

    public string adColony_Android_AppID = "";
    public string adColony_Android_ZoneID = "";
    public string adColony_IOS_AppID = "";
    public string adColony_IOS_ZoneID = "";

    public string vungle_Android = "";
    public string vungle_IOS = "";

    public string velrovoGameID = "";
    public string velrovoGameID_URL = "";
}
