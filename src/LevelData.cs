/*
 * Pairs an obscured level number with an obscured experience value.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelData
{
	public ObscuredInt level;
	public ObscuredInt exp;
}
