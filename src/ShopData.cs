/*
 * Describes a shop charge entry whose derived properties add a percentage bonus to its base value.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopData
{
	public ObscuredInt index = 0;
	public ObscuredInt value = 0;
	public ObscuredInt bonus = 0;
	public ObscuredInt price = 0;
	public ObscuredString localPrice = "";
	public ChargeType type;
	public ObscuredBool isShow = false;
	public ObscuredString itemId = "";

	/// <summary>
	/// Integer division floors the bonus before FloorToInt sees it: value 150, bonus 15 gives
	/// 2250/100=22, total 172.
	/// </summary>
	public ObscuredInt totalValue { get { return value + Mathf.FloorToInt((value * bonus) / 100); } }
	public ObscuredInt bonusValue { get { return Mathf.FloorToInt((value * bonus) / 100); } }

	/// <summary>
	/// The trailing _Size member can serve as a count of the charge types.
	/// </summary>
	public enum ChargeType
	{
		_Dia,
		_Gold,
		_Size
	}
}
