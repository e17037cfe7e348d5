/*
 * Fills an item's ability popup according to the selected main-menu tab. The tab decides which
 * data type itemContainer.itemData is cast to and which of six stat rows get a value. Each row
 * goes through a setter that hides the row for zero and otherwise shows it with a signed
 * percentage, so only the stats an item type carries stay visible. After all rows are set, the
 * grid is asked to lay itself out again, which closes the gaps left by hidden rows.
 */
using UnityEngine;

public class AbilityInfoPopup : MonoBehaviour
{
    public UIGrid abilityGroupsGrid;
    public GameObject power;
    public GameObject reloadSpeed;
    public GameObject subWind;
    public GameObject zoomIn;
    public GameObject winBonus;
    public GameObject loseBonus;

    /// <summary>
    /// Every listed case sets all six rows, so rows from a previously shown item never linger.
    /// itemData must be of the type matching the tab, or the cast throws. HelpItem hides every row,
    /// and a tab that is not listed leaves the rows as they were.
    /// </summary>
    public void SetAbilityInfoPopup(MainMenuTab currentMainTab, ItemIconContainer itemContainer)
    {
        switch (currentMainTab)
        {
            case MainMenuTab.Rifle:
                RifleData rifleData = (RifleData)itemContainer.itemData;
                SetPower(rifleData.power);
                SetReloadSpeed(rifleData.reloadSpeed);
                SetSubWind(0);
                SetZoomIn(0);
                SetWinBonus(0);
                SetLoseBonus(0);
                break;
            case MainMenuTab.Bullet:
                BulletData bulletData = (BulletData)itemContainer.itemData;
                SetPower(bulletData.power);
                SetReloadSpeed(0);
                SetSubWind(bulletData.decreaseWind);
                SetZoomIn(0);
                SetWinBonus(0);
                SetLoseBonus(0);
                break;
            case MainMenuTab.Sights:
                ScopeData scopeData = (ScopeData)itemContainer.itemData;
                SetPower(0);
                SetReloadSpeed(0);
                SetSubWind(0);
                SetZoomIn(scopeData.zoom);
                SetWinBonus(0);
                SetLoseBonus(0);
                break;
            case MainMenuTab.Gear:
                ArmData armData = (ArmData)itemContainer.itemData;
                SetPower(0);
                SetReloadSpeed(0);
                SetSubWind(0);
                SetZoomIn(0);
                SetWinBonus(armData.winBonus);
                SetLoseBonus(armData.loseBonus);
                break;
            case MainMenuTab.HelpItem:
                SetPower(0);
                SetReloadSpeed(0);
                SetSubWind(0);
                SetZoomIn(0);
                SetWinBonus(0);
                SetLoseBonus(0);
                break;
        }
        // Rows were switched on and off above, so the grid repositions to stack the remaining
        // visible ones without gaps.
        abilityGroupsGrid.repositionNow = true;
    }
    /// <summary>
    /// The other five setters follow the same pattern for their own row. The format multiplies by
    /// 100 and picks a sign section, so 0.15 shows "+15%" and -0.2 shows "-20%". The row needs a
    /// child named "Value" that carries a UILabel.
    /// </summary>
    private void SetPower(float value)
    {
        if (value == 0)
        {
            power.SetActive(false);
        }
        else
        {
            power.SetActive(true);
            power.transform.Find("Value").GetComponent<UILabel>().text = value.ToString("+#%;-#%");
        }
    }
    private void SetReloadSpeed(float value)
    {
        if (value == 0)
        {
            reloadSpeed.SetActive(false);
        }
        else
        {
            reloadSpeed.SetActive(true);
            reloadSpeed.transform.Find("Value").GetComponent<UILabel>().text = value.ToString("+#%;-#%");
        }
    }
    private void SetSubWind(float value)
    {
        if (value == 0)
        {
            subWind.SetActive(false);
        }
        else
        {
            subWind.SetActive(true);
            subWind.transform.Find("Value").GetComponent<UILabel>().text = value.ToString("+#%;-#%");
        }
    }
    private void SetZoomIn(float value)
    {
        if (value == 0)
        {
            zoomIn.SetActive(false);
        }
        else
        {
            zoomIn.SetActive(true);
            zoomIn.transform.Find("Value").GetComponent<UILabel>().text = value.ToString("+#%;-#%");
        }
    }
    private void SetWinBonus(float value)
    {
        if (value == 0)
        {
            winBonus.SetActive(false);
        }
        else
        {
            winBonus.SetActive(true);
            winBonus.transform.Find("Value").GetComponent<UILabel>().text = value.ToString("+#%;-#%");
        }
    }
    private void SetLoseBonus(float value)
    {
        if (value == 0)
        {
            loseBonus.SetActive(false);
        }
        else
        {
            loseBonus.SetActive(true);
            loseBonus.transform.Find("Value").GetComponent<UILabel>().text = value.ToString("+#%;-#%");
        }
    }
}
