using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs a stage or a match in the map scene: flow state, HUD, wind, results and the packets of a
/// match. Common.InGmaeManager points at it while it lives.
/// </summary>
public class InGameManager : MonoBehaviour
{
    public InGameFlowState gameFlowState = InGameFlowState.Initilaize;

    public PlayerManager mainPlayer;
    public StageControllerBase stageController;

    /// <summary>
    /// The stage's wind; each shot takes it twice, less the bullet's resistance.
    /// </summary>
    public Vector3 windVector;
    /// <summary>
    /// Set by the gun when used-up special bullets were replaced by the default bullet.
    /// </summary>
    public bool isChangeDefaltBullet;

    public GameObject magzineInfoUI;
    public UIWidget bulletRemainCountGroup;
    public UIProgressBar remainScopeTimeGameZoomUI;
    public UIWidget warringAlertUI;

    public UIGrid leftButtonsGrid;
    public GameObject changeWeaponButton;
    public GameObject disableWindUseItemButton;
    public GameObject zoomUseItemButton;
    public GameObject exitButton;
    public GameObject loadingTopPanel;

    public GameObject tutorial_1_EquipRifle_Desc;
    public GameObject tutorial_2_Aim_Desc;
    public GameObject tutorial_3_Shot_Desc;

    void Awake()
    {
        Common.InGmaeManager = this;
    }

    void OnDestroy()
    {
        if (Common.InGmaeManager == this)
            Common.InGmaeManager = null;
    }

    public IEnumerator SetGameState(InGameFlowState state)
    {
        gameFlowState = state;
        // game flow: issue 5
        yield break;
    }

    /// <summary>
    /// A bullet arrived: addScore is -1 for a miss, else the points hit; goldScore is a bonus hit.
    /// </summary>
    public void ReachedBullet(int addScore, GameObject bulletObject, int goldScore = 0)
    {
        // game flow: issue 5
    }

    public void RefrashComboCount(int comboCount, bool flag)
    {
        // game flow: issue 5
    }

    public void DisComboCount()
    {
        // game flow: issue 5
    }

    public void RefreshBulletRemainCount()
    {
        bulletRemainCountGroup.gameObject.SetActive(true);
        // game flow: issue 5
    }

    public void CheckWeaponRepairAlert()
    {
        // game flow: issue 5
    }

    public void OnForceEndProcess()
    {
        // game flow: issue 5
    }

    /// <summary>
    /// Leaves the result for the lobby.
    /// </summary>
    public void OnResultConfirm()
    {
        SceneManager.LoadScene("1_Lobby");
    }

    public void SendEquipWeapon()
    {
        Packet_EquipWeapon packet = new Packet_EquipWeapon();
        packet.header = PacketHeader.EquipWeapon.ToString();
        NetworkManager.Instance.SendPacket(packet);
    }

    public void SendEquipWeaponCancel()
    {
        Packet_EquipWeaponCancel packet = new Packet_EquipWeaponCancel();
        packet.header = PacketHeader.EquipWeaponCancel.ToString();
        NetworkManager.Instance.SendPacket(packet);
    }

    public void SendMoveAim(Vector3 eulerAngles)
    {
        Packet_MoveAim packet = new Packet_MoveAim();
        packet.header = PacketHeader.MoveAim.ToString();
        packet.rotX = eulerAngles.x.ToString(CultureInfo.InvariantCulture);
        packet.rotY = eulerAngles.y.ToString(CultureInfo.InvariantCulture);
        packet.rotZ = eulerAngles.z.ToString(CultureInfo.InvariantCulture);
        NetworkManager.Instance.SendPacket(packet);
    }

    /// <summary>
    /// Tells the rival the player's equipment.
    /// </summary>
    public void SendChangeWeapon()
    {
        Packet_ChangeWeapon packet = new Packet_ChangeWeapon();
        packet.header = PacketHeader.ChangeWeapon.ToString();
        packet.rifleIndex = Common.mainUserInfo.currentRiffleIndex;
        packet.scopeIndex = Common.mainUserInfo.currentScopeIndex;
        packet.bulletIndex = Common.mainUserInfo.currentBulletIndex;
        packet.armIndex = Common.mainUserInfo.currentArmIndex;
        NetworkManager.Instance.SendPacket(packet);
    }
}
