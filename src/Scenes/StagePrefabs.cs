using System;
using UnityEngine;

/// <summary>
/// The stage prefabs data.json names (Prefabs/StageLevelData): a stage controller with its target
/// boards, ring colliders named by their points and a backstop far behind, so that a miss ends.
/// The player stands at the origin facing +z, a target's centre on that line.
/// </summary>
public static class StagePrefabs
{
    const string RandomTargetPath = ResourcePath.TargetPrefabsPath + "/RandomTarget";
    static readonly string[] points = { "10", "9", "8", "7", "6", "5", "4", "3", "2", "1" };
    static readonly string[] coins = { "50", "30", "10" };

    public static void Register()
    {
        Host.AddPrefab(RandomTargetPath, () =>
        {
            TargetBoardContatiner target = Container(null, "RandomTarget", Vector3.zero);
            target.damagedDestroyTime = 0.5f;
            Board<HumanTargetBoard>(target.transform, Vector3.zero, points, 0.2f, 0.1f);
            return target.gameObject;
        });
        Add("Stage_Point_0", t =>
        {
            Fixed<TargetPointInTimeStageController>(t, new Vector3(0f, 0f, 12f), 0.35f);
            Ui.Node(t, "TutorialPointSphere", false);
        });
        Add("Stage_Point_1", t => Fixed<TargetPointInTimeStageController>(t, new Vector3(0f, 0f, 15f), 0f));
        Add("Stage_HP_0", t => Fixed<TargetHPInTimeStageController>(t, new Vector3(0f, 0f, 16f), 0.2f));
        Add("Stage_Rush_0", t => RandomSpawn(t, 3));
        for (int i = 0; i < 3; i++)
        {
            float dist = 14f + 5f * i;
            Add("Stage_TimeRace_" + i + "_0", t => RandomSpawn(t, 4));
            Add("Stage_TimeRace_" + i + "_1", t =>
            {
                StageControllerBase stage = t.gameObject.AddComponent<TargetPointInTimeStageController>();
                stage.stageTarget_Group = new TargetBoardBase[3];
                for (int n = 0; n < 3; n++)
                {
                    stage.stageTarget_Group[n] = Moving(t, "Target_" + n, new Vector3(3f - 3f * n, 1f - n, dist + 2f * n), 0.15f, 1f + n).GetComponentInChildren<TargetBoardBase>();
                }
            });
        }
        Add("Stage_MiniGame_0", t =>
        {
            StageControllerBase stage = t.gameObject.AddComponent<TargetHPInTimeStageController>();
            stage.isRandomStage = true;
            stage.randomMaxCount = 2;
            stage.randomFixTargetResources = new GameObject[4];
            for (int n = 0; n < 4; n++)
            {
                TargetBoardContatiner coin = Container(t, "CoinTarget_" + n, new Vector3(-1.5f + 1.5f * n, 0f, 14f + n));
                coin.gameObject.AddComponent<Animator>();
                coin.aliveDelayTimeForRandomStage = 2f;
                Board<HumanTargetBoard>(coin.transform, Vector3.zero, coins, 0.2f, 0.2f, LayerMask.NameToLayer("BonusGold"));
                stage.randomFixTargetResources[n] = coin.gameObject;
            }
        });
        // The match stages: boards just behind the AI's aim depths (MultiAIManager: 14.99, 20.28,
        // 29.99), the player's at x 0 and the rival's at x 6, as BulletController's forced path
        // adds 6 on x.
        float[] matchDists = { 15.03f, 20.32f, 30.03f };
        for (int i = 0; i < 3; i++)
        {
            float dist = matchDists[i];
            Add("Stage_Multi_" + (i + 1), t =>
            {
                StageControllerBase stage = t.gameObject.AddComponent<StageControllerBase>();
                stage.stageTarget_Group = new TargetBoardBase[] { CircleTarget(t, "NormalCircleTarget", 0f, dist), CircleTarget(t, "NormalCircleTarget_Rival", 6f, dist) };
            });
        }
    }

    // A match target: rings of 3 cm and 4 cm steps round the AI's 10-point centre (1.425 high),
    // the 12-point mark at its 12-point centre (2.4 high), and the TargetCore points the AI turns
    // to, at its aim for 8, 9, 10 and 12.
    static TargetBoardBase CircleTarget(Transform t, string name, float x, float dist)
    {
        Transform target = Ui.Node(t, name).transform;
        target.localPosition = new Vector3(x, 0f, dist);
        TargetBoardBase board = Board<HumanTargetBoard>(target, new Vector3(0f, 1.425f, 0f), points, 0.03f, 0.04f);
        BoxCollider twelve = Ui.Add<BoxCollider>(board.transform, "12");
        twelve.size = new Vector3(0.16f, 0.2f, 0.001f);
        twelve.transform.localPosition = new Vector3(0f, 0.975f, -0.022f);
        twelve.tag = "ScoreHitPoint";

        Transform core = Ui.Node(target, "TargetCore").transform;
        for (int step = 0; step < 3; step++)
        {
            Ui.Node(core, (10 - step).ToString()).transform.localPosition = new Vector3(0.03f * step, 1.425f + 0.05f * step, 0f);
        }
        Ui.Node(core, "12").transform.localPosition = new Vector3(0f, 2.4f, 0f);
        return board;
    }

    static void Add(string name, Action<Transform> build)
    {
        Ui.Prefab(ResourcePath.StageLevelDataPath + "/" + name, t =>
        {
            build(t);
            BoxCollider backstop = Ui.Add<BoxCollider>(t, "Backstop");
            backstop.transform.localPosition = new Vector3(0f, 0f, 60f);
            backstop.size = new Vector3(200f, 200f, 1f);
        });
    }

    // One board in the player's line, with a 10 ring of that half width; without one (0) it moves
    // left and right on an iTween path. The first stage's 10 holds the aim after a shot's kick (the
    // tutorial fires only on the 10).
    static void Fixed<T>(Transform t, Vector3 position, float ten) where T : StageControllerBase
    {
        T stage = t.gameObject.AddComponent<T>();
        TargetBoardContatiner target = ten == 0f ? Moving(t, "Target", position, 0.25f, 0.5f) : Container(t, "Target", position);
        if (ten > 0f)
        {
            Board<HumanPaperTargetBoard>(target.transform, Vector3.zero, points, ten, 0.15f).startPosition = position;
        }
        stage.stageTarget_Group = new TargetBoardBase[] { target.GetComponentInChildren<TargetBoardBase>() };
    }

    // Boards appear at random within the stage's distances (the manager sets them from the data).
    static void RandomSpawn(Transform t, int maxCount)
    {
        StageControllerBase stage = t.gameObject.AddComponent<TargetPointInTimeStageController>();
        stage.isRandomStage = true;
        stage.randomMaxCount = maxCount;
        stage.randomWidth = 4f;
        stage.randomFixTargetResources = new GameObject[0];
        stage.randomTargetResource = Resources.Load<GameObject>(RandomTargetPath);
    }

    static TargetBoardContatiner Moving(Transform t, string name, Vector3 position, float ten, float speed)
    {
        TargetBoardContatiner target = Container(t, name, Vector3.zero);
        target.pathContainer = Ui.Node(target.transform, "Path");
        Ui.Node(target.pathContainer.transform, "P0").transform.localPosition = position + Vector3.left * 1.5f;
        Ui.Node(target.pathContainer.transform, "P1").transform.localPosition = position + Vector3.right * 1.5f;
        target.objectPivot = Board<HumanTargetBoard>(target.transform, position, points, ten, 0.12f).gameObject;
        target.moveSpeed = speed;
        target.easeType = iTween.EaseType.linear;
        target.loopType = iTween.LoopType.pingPong;
        return target;
    }

    static TargetBoardContatiner Container(Transform parent, string name, Vector3 position)
    {
        TargetBoardContatiner target = Ui.Add<TargetBoardContatiner>(parent, name);
        target.transform.localPosition = position;
        return target;
    }

    // Square rings, the innermost first: each is a thin box a little in front of the next bigger
    // one, so the ray meets the innermost ring that holds the point.
    static T Board<T>(Transform parent, Vector3 position, string[] names, float inner, float step, int layer = 0) where T : TargetBoardBase
    {
        GameObject go = Ui.Node(parent, "Board");
        go.transform.localPosition = position;
        go.AddComponent<Animator>();
        for (int i = 0; i < names.Length; i++)
        {
            BoxCollider ring = Ui.Add<BoxCollider>(go.transform, names[i]);
            float size = 2f * (inner + step * i);
            ring.size = new Vector3(size, size, 0.001f);
            ring.transform.localPosition = new Vector3(0f, 0f, -0.002f * (names.Length - i));
            ring.tag = "ScoreHitPoint";
            ring.gameObject.layer = layer;
        }
        return go.AddComponent<T>();
    }
}
