/// <summary>
/// Background music tracks, named as their clips under Sound/BGM.
/// </summary>
public enum BGMSound
{
    bgm_lobby
}
