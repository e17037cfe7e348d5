/*
 * Holds one single-mode stage setup: distance range, stage pref and scene names, bullet and time
 * limits, wind range and a stage limit, all obscured.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SingleModeData
{
	public ObscuredInt index;
	public ObscuredInt distStart;
	public ObscuredInt distEnd;
	public ObscuredString stagePrefName;
	public ObscuredString mapSceneName;
	public ObscuredInt limitBullet;
	public ObscuredInt limitTime;
	public ObscuredFloat windMin;
	public ObscuredFloat windMax;
	public ObscuredInt limitStage;
}
