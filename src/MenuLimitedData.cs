/*
 * Holds a menu entry's index, play mode, level, title and message, mostly obscured.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;



public class MenuLimitedData
{
	public ObscuredInt index = 0;
	public GamePlayMode type;
	public ObscuredInt level;
	public ObscuredString title;
	public ObscuredString message;
}
