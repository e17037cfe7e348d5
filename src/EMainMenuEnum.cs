/// <summary>
/// Define object/enum list of Main Menu page.
/// </summary>
public enum LanguageType {
	English, Korean, Japanese,
	Chinese_Simplified, Chinese_Traditional,
	Portuguese, Spanish, Indonesian, French, German,
	Italian, Russian, Thai, Turkish, Vietnamese,
    Hindi,
	/// <summary>
	/// Size is 16, the number of languages declared before it. A language inserted before Size
	/// raises Size and moves every later member.
	/// </summary>
	Size
}

public enum MainLobbyMenu {
	Stage, TimeRace, Multi, ItemShop, Size
}

public enum SelectedLobbyType {
	Stage, TimeRace, Multi, Equipment, Size
}

public enum MainMenuTab {
	Rifle, Bullet, Sights, Gear, HelpItem, Size
}

public enum SubMenuTab {
	Standard, Premium, Owned, Size
}

/// <summary>
/// ItemType repeats MainMenuTab's members in the same order, so matching entries convert to equal
/// numbers; Gear is 3 in both.
/// </summary>
public enum ItemType {
	Rifle, Bullet, Sights, Gear, HelpItem, Size
}

public enum HelpItemType {
	DiableWind, Zoom, Size
}
