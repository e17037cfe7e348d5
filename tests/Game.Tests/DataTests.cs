/*
 * Checks the game's data loading against data.json read directly with LitJson: row counts, rows
 * found by their index column, and integer columns the loader scales to fractions. The language
 * test picks its rows from the table itself, then checks the chosen language, the English fallback
 * and the missing-key string.
 */
using System.IO;
using LitJson;
using Xunit;

public class DataTests : GameTest
{
    static JsonData Raw()
    {
        // This reads the shipped file itself, so expected values come from the data and not from
        // the loader under test.
        return JsonMapper.ToObject(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources/Data/data.json")));
    }

    [Fact]
    public void LoadDataFillsEveryTableKeyedByIndexWithItsScalings()
    {
        Play.NewPlayer();
        GameDataBase data = GameDataBase.GetInstance();
        data.LoadData();
        JsonData raw = Raw();

        Assert.Equal(raw["StageData"].Count, data.stageDatase.Count);
        Assert.True(raw["StageData"].Count >= 2);
        for (int i = 0; i < raw["StageData"].Count; i++)
        {
            JsonData row = raw["StageData"][i];
            // Stages are keyed by the row's index column, not by its position in the array.
            StageData stage = data.stageDatase[(int)row["index"]];
            Assert.Equal((string)row["prefab"], stage.stagePrefName);
            // wind_max is stored in tenths, so a stored 35 would load as 3.5.
            Assert.Equal((int)row["wind_max"] / 10f, (float)stage.windMax);
        }
        Assert.Equal(raw["SingleModeData"].Count, data.singleModeDatase.Count);
        Assert.NotNull(data.singleMiniDatase);

        JsonData rifle = raw["RifleData"][1];
        // These columns are in hundredths or tenths: a power of 150 would load as 1.5, a zoom of
        // 25 as 2.5.
        Assert.Equal((int)rifle["power"] / 100f, (float)data.GetRifleData((int)rifle["index"]).power);
        JsonData scope = raw["ScopeData"][1];
        Assert.Equal((int)scope["zoom"] / 10f, (float)data.GetScopeData((int)scope["index"]).zoom);
        JsonData bullet = raw["BulletData"][1];
        Assert.Equal((int)bullet["decwind"] / 100f, (float)data.GetBulletData((int)bullet["index"]).decreaseWind);
        JsonData arm = raw["ArmData"][1];
        Assert.Equal((int)arm["winbonus"] / 100f, (float)data.GetArmData((int)arm["index"]).winBonus);

        foreach (string table in new[] { "RifleData", "ScopeData", "BulletData", "ArmData", "HelpItemData" })
            Assert.True(raw[table].Count >= 2, table);
        Assert.Equal(raw["LevelData"].Count, data.levelDatase.Count);
        Assert.Equal(1, (int)data.levelDatase[1].level);
        Assert.Equal(raw["ShopData"].Count, data.shopDatase.Count);
        Assert.Contains(ShopData.ChargeType._Dia, System.Linq.Enumerable.Select(data.shopDatase.Values, s => s.type));
        Assert.Contains(ShopData.ChargeType._Gold, System.Linq.Enumerable.Select(data.shopDatase.Values, s => s.type));
        Assert.Equal(raw["PackageData"].Count, data.packageDatase.Count);
        foreach (GamePlayMode mode in new[] { GamePlayMode.Multi_1, GamePlayMode.Multi_2, GamePlayMode.Multi_3 })
            Assert.Equal(mode, data.GetMenuLimitedData(mode).type);
    }

    [Fact]
    public void StringsComeInTheChosenLanguageAndFallBackToEnglish()
    {
        Play.NewPlayer();
        JsonData strings = Raw()["languageData"];
        JsonData both = null, englishOnly = null;
        string second = null;
        // The first row with a column besides StrKey and English supplies the second language,
        // named by that column. The first row with only two columns is taken as English-only.
        for (int i = 0; i < strings.Count; i++)
        {
            foreach (string column in strings[i].Keys)
                if (column != "StrKey" && column != "English" && both == null)
                {
                    both = strings[i];
                    second = column;
                }
            if (strings[i].Keys.Count == 2)
                englishOnly = englishOnly ?? strings[i];
        }
        Assert.NotNull(both);
        Assert.NotNull(englishOnly);

        // The column name must match a LanguageType member, or Enum.Parse throws. LoadData follows
        // so the strings are read in that language.
        GameManager.Instance.defalutLanguage = System.Enum.Parse<LanguageType>(second);
        GameDataBase.GetInstance().LoadData();
        Assert.Equal((string)both[second], StringDatabase.GetString((string)both["StrKey"]));
        // The English-only row has no column for the chosen language, so its English text comes
        // back.
        Assert.Equal((string)englishOnly["English"], StringDatabase.GetString((string)englishOnly["StrKey"]));
        Assert.Equal(StringDatabase.NOT_FOUND_STRING, StringDatabase.GetString("NO_SUCH_KEY"));
    }
}
