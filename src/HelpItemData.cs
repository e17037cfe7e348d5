/*
 * Extends item data with a single obscured integer count.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;



public class HelpItemData : ItemData
{
	public ObscuredInt count;
}
