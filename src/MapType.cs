/*
 * Map kinds; Size is 5, the number of maps declared before it.
 */
using UnityEngine;

public enum MapType {
	OutDoorStadiumMap, IndoorStadiumMap, FunkyNightMap, ForestMap, DesertMap, Size
}
