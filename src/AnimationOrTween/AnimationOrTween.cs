/// <summary>
/// Declares small integer enums; Direction and DisableCondition use 1 for forward and -1 for
/// reverse, and zero for neither.
/// </summary>
public enum WaterQuality
{
	High = 2,
	Medium = 1,
	Low = 0
}

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,

		Toggle = 0,

		Forward = 1
	}
}

namespace AnimationOrTween
{
	public enum DisableCondition
	{
		DisableAfterReverse = -1,

		DoNotDisable = 0,

		DisableAfterForward = 1
	}
}

namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
