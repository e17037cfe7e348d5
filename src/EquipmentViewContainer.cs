using Assets.Scripts.Util;
using UnityEngine;

/// <summary>
/// The lobby's equipment shop tab (rifle, bullet, sights, gear, help items).
/// </summary>
public class EquipmentViewContainer : MonoBehaviour
{
    public GameObject abilityHelpInfoPopup;

    public MainMenuTab selectedMainTab = MainMenuTab.Rifle;

    /// <summary>
    /// Selects the tab named by the object (a MainMenuTab name).
    /// </summary>
    public void OnSelectedMainTab(GameObject selectedTab)
    {
        selectedMainTab = EnumUtil<MainMenuTab>.Parse(selectedTab.name);
        // item list of the tab: equipment shop issue
    }

    public void OnCloseAbilityInfoPopup()
    {
        abilityHelpInfoPopup.SetActive(false);
    }

    /// <summary>
    /// Shows the player's gold and cash again after a purchase elsewhere.
    /// </summary>
    public void UpdateUserCoin()
    {
        // coin labels: equipment shop issue
    }
}
