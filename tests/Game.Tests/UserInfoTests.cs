/*
 * Checks a new player's starting kit, then checks that saved progress comes back when fresh
 * UserInfo objects load it after a restart.
 */
using Xunit;

public class UserInfoTests : GameTest
{
    [Fact]
    public void NewPlayerStartsWithTheFreeKitAndSurvivesSaveAndLoad()
    {
        Play.NewPlayer();
        GameDataBase data = GameDataBase.GetInstance();
        data.LoadData();

        UserInfo user = new UserInfo();
        user.LoadData();
        Assert.Equal(1, (int)user.level);
        Assert.Equal(0, (int)user.gold);
        Assert.Equal(0, (int)user.currentStageIndex);
        Assert.Equal(0, (int)user.currentRiffleIndex);
        Assert.True(user.riffleDurability[0] > 0);
        Assert.Equal(-1, user.riffleDurability[1]);
        Assert.True(user.scope[0]);
        Assert.False(user.scope[1]);
        Assert.Equal(data.noWindItemInit, (int)user.noWindItemCount);
        // MedalType.Size fills the medal slots of uncleared stages; slot 2 still holds it after
        // the reload.
        Assert.Equal(MedalType.Size, user.currentMedalTypes[0]);

        user.SetUserGold(1500, "test");
        user.SetUserCash(-0, "test");
        user.currentStageIndex = 2;
        user.currentMedalTypes[1] = MedalType.GoldMedal;
        user.SaveData();

        // After the restart, both the game data and a new UserInfo are loaded, so the values below
        // can only come from the save.
        Play.Restart();
        data.LoadData();
        UserInfo loaded = new UserInfo();
        loaded.LoadData();
        Assert.Equal(1500, (int)loaded.gold);
        Assert.Equal(2, (int)loaded.currentStageIndex);
        Assert.Equal(MedalType.GoldMedal, loaded.currentMedalTypes[1]);
        Assert.Equal(MedalType.Size, loaded.currentMedalTypes[2]);
    }
}
