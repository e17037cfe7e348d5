using UnityEngine;

/// <summary>
/// The game's views, built in code: hands every scene and prefab to the engine by name.
/// </summary>
public static class Views
{
    public static void Register()
    {
        Host.AddScene("0_Intro", IntroScene.Build);
        Host.AddScene("1_Lobby", LobbyScene.Build);
        LobbyPrefabs.Register();
        EquipmentViews.Register();
        Host.AddScene("AdMobMediationTest", AdTestScene.Build);
        MapScenes.Register();
        StagePrefabs.Register();
        ItemPrefabs.Register();
    }
}
