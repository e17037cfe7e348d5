/*
 * Extends item data with one obscured float zoom value.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;



public class ScopeData : ItemData
{
	public ObscuredFloat zoom;
}
