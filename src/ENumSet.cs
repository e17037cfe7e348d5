
/// <summary>
/// Plain enums for how goods are tracked and which reward applies; RewardType's Size is 5.
/// </summary>
public enum GoodsRetentionType {
	Get, Used
}

public enum RewardType {
	None, Gold, Dia, Exp, Energy, Size
}
