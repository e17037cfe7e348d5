/*
 * Describes a purchasable package with wind item, zoom item, gold and cash amounts, price fields,
 * visibility and a purchase count limit, defaulting to zero, empty or false.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;



public class PackageData
{
	public ObscuredInt index = 0;
	public ObscuredInt winditemvalue = 0;
	public ObscuredInt zoomitemvalue = 0;
	public ObscuredInt goldvalue = 0;
	public ObscuredInt cashvalue = 0;
	public ObscuredInt price = 0;
	public ObscuredString localPrice = "";
	public ObscuredBool isShow = false;
	public ObscuredString itemId = "";
	public ObscuredInt purchasePossibleCount = 0;
}
