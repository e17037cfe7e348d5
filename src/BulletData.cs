/*
 * Extends item data with obscured wind reduction, power and an integer count.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;



public class BulletData : ItemData
{
	public ObscuredFloat decreaseWind;
	public ObscuredFloat power;
	public ObscuredInt count;
}
