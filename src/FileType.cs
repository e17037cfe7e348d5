/// <summary>
/// Lowercase file extensions as enum members; none is 0 and is the default.
/// </summary>
public enum FileType {
	none, sos, wav, prefab, png, mat, json, mp3, jpg, txt
}
