/*
 * Extends item data with two obscured float bonuses, named for losing and winning.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ArmData : ItemData
{
	public ObscuredFloat loseBonus;
	public ObscuredFloat winBonus;
}
