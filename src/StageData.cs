/*
 * Holds one stage's configuration: names, distance range, cradle index, scene, three gold rewards,
 * experience, three scores, bullet and time limits, a rush flag and a wind range.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StageData
{
	public ObscuredInt index;
	public ObscuredString stageName;
	public ObscuredString stagePrefName;
	public ObscuredInt distStart;
	public ObscuredInt distEnd;
	public ObscuredInt cradleIndex;
	public ObscuredString mapSceneName;
	/// <summary>
	/// The gold rewards and score fields share the suffixes 0 to 2.
	/// </summary>
	public ObscuredInt rewardGold0;
	public ObscuredInt rewardGold1;
	public ObscuredInt rewardGold2;
	public ObscuredInt rewardExp;
	public ObscuredInt score0;
	public ObscuredInt score1;
	public ObscuredInt score2;
	public ObscuredInt limitBullet;
	public ObscuredBool isRushMode;
	public ObscuredInt limitTime;
	public ObscuredFloat windMin;
	public ObscuredFloat windMax;
}
