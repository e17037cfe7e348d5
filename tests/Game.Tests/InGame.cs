using UnityEngine;

// Plays in the map scene: a new player in the map scene alone, and the shots.
static class InGame
{
    public static InGameManager Manager { get { return Common.InGmaeManager; } }

    // A new player (past the tutorial unless stageIndex is 0) in the map scene with that stage.
    public static InGameManager Map(StageData stage, GamePlayMode mode, int stageIndex = 1)
    {
        Play.NewPlayer();
        GameDataBase.GetInstance().LoadData();
        Common.mainUserInfo = new UserInfo();
        Common.mainUserInfo.currentStageIndex = stageIndex;
        MoveOpenMenuManager.Instance.Initialize();
        return Replay(stage, mode);
    }

    public static InGameManager Replay(StageData stage, GamePlayMode mode)
    {
        GameManager.Instance.gamePlayMode = mode;
        Common.nowStageData = stage;
        Play.Load("InDoorStadiumMap");
        Host.Wait(2);
        return Manager;
    }

    // Raises the rifle, turns it to the point when one is given, fires and returns the bullet.
    public static BulletController Shoot(Vector3? at = null, float wait = 4f)
    {
        Host.MouseDown(640, 200);
        Host.Wait(2.5f);
        if (at != null)
        {
            PlayerManager player = Manager.mainPlayer;
            player.transform.rotation = player.playerControlRotateValue = Quaternion.LookRotation(at.Value - player.transform.position);
        }
        Host.MouseUp(640, 200);
        Host.Wait(0.1f);
        BulletController bullet = Object.FindObjectOfType<BulletController>();
        Host.Wait(wait);
        return bullet;
    }

    // Ends the stage on the given score as with its last bullet.
    public static void End(int score)
    {
        Manager.mainPlayer.equipGunController.remainBulletCount = 0;
        Manager.ReachedBullet(score, null);
        Host.Wait(3.5f);
    }
}
