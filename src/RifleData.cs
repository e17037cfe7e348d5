/*
 * Extends item data with rifle stats and works out repair prices in gold or Dia from the rifle's
 * current durability out of 100.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class RifleData : ItemData
{	
	public ObscuredString shotSoundName;	
	public ObscuredInt durability;
	public ObscuredFloat power;
	public ObscuredFloat reloadSpeed;
	public ObscuredInt useDurability;
	public ObscuredInt repairDurabilityGold;
	public ObscuredInt repairDurabilityDia;

	public int GetRepairPriceGold(int rifleDurability) 
	{
		// A zero or negative rate returns 0, which also keeps the division below from dividing by
		// zero.
		if (repairDurabilityGold <= 0 || useDurability <= 0) {
			return 0;
		}

		// Integer division truncates before multiplying: durability 70, useDurability 20,
		// repairDurabilityGold 5 gives 30/20=1, then 1*5=5.
		return (100 - rifleDurability) / useDurability * repairDurabilityGold;
	}

	public int GetRepairPriceDia(int rifleDurability) 
	{
		if (repairDurabilityDia <= 0 || useDurability <= 0) {
			return 0;
		}

		// Same formula as the gold price, with the Dia rate as the multiplier.
		return (100 - rifleDurability) / useDurability * repairDurabilityDia;
	}
}
