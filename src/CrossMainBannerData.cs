/*
 * Holds a banner type plus obscured strings for an icon, two titles and two market URLs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CrossMainBannerData{

	public CrossMainBannerType type;
	public ObscuredString iconName;
	public ObscuredString titleName_1;
	public ObscuredString titleName_2;
	public ObscuredString market_google_url;
	public ObscuredString market_apple_url;
}
