namespace EasyMobile
{
	/// <summary>
	/// ReadCacheOrNetwork is the zero value and so the default source.
	/// </summary>
	public enum GPGSSavedGameDataSource
	{
		ReadCacheOrNetwork,
		ReadNetworkOnly
	}
}

namespace EasyMobile
{
	/// <summary>
	/// Strategy to resolve a conflict when a saved game is stored.
	/// </summary>
	public enum SavedGameConflictResolutionStrategy
	{
		UseBase,
		UseRemote,
	}
}

namespace EasyMobile
{
	/// <summary>
	/// Receives both conflicting versions and their bytes, and returns which of the two to keep.
	/// </summary>
	public delegate SavedGameConflictResolutionStrategy SavedGameConflictResolver (SavedGame baseVersion, byte[] baseVersionData, SavedGame remoteVersion, byte[] remoteVersionData);
}
