using LitJson;
using UnityEngine;

// 1. [JsonPacketBase]                     : JSON Packet Base
public class JsonPacketBase
{   
    /// <summary>
    /// Names the message type so the receiver knows which subclass to read.
    /// </summary>
    public string header;               // 헤더
}

// 20. [Packet_PlayerInfo]                : 플레이어 정보
public class Packet_PlayerInfo : JsonPacketBase
{
    public int rifleIndex;              // 라이플 인덱스
    public int scopeIndex;              // 스코프 인덱스
    public int bulletIndex;             // 총알 인덱스
    public int armIndex;                // 펄치 인덱스
}

// 30. [FirstStartCheck_Packet]           : 처음 시작을 알림
public class FirstStartCheck_Packet : JsonPacketBase
{
    /// <summary>
    /// This starts the match handshake. The client also sends its country and icon so the opponent
    /// can show them.
    /// </summary>
    public int checkNo;
    public string countryCode;
    public string iconImageURL;
}

// 31. [Packet_LoadingCompelte]        : 로딩 완료
public class Packet_LoadingCompelte : JsonPacketBase
{
    
}

// 32. [Packet_StartWait]               : 게임 시작 대기
public class Packet_StartWait : JsonPacketBase
{
    /// <summary>
    /// Wind components are sent as text, so the receiver must parse them back to numbers.
    /// </summary>
    public string windX;                // 바람 X
    public string windY;                // 바람 Y
    public string windZ;                // 바람 Z
}

// 33. [Packet_EquipWeapon]               : 무기 장착 완료
public class Packet_EquipWeapon : JsonPacketBase
{
   
}

// 34. [Packet_EquipWeaponCancel]               : 무기 장착 취소
public class Packet_EquipWeaponCancel : JsonPacketBase
{
   
}

// 35. [Packet_MoveAim]               : 에임 이동
public class Packet_MoveAim : JsonPacketBase
{
    /// <summary>
    /// Rotation is sent as strings, so both sides must use the same number format when writing and
    /// parsing.
    /// </summary>
    public string rotX;                 // 라이플 회 X
    public string rotY;                 // 라이플 회 Y
    public string rotZ;                 // 라이플 회전 Z
}

// 36. [Packet_ShootBullet]               : 총알 발사
public class Packet_ShootBullet : JsonPacketBase
{
    public string rotX;                 // 총알 회전 X
    public string rotY;                 // 총알 회전 Y
    public string rotZ;                 // 총알 회전 Z
    /// <summary>
    /// The hit point is sent with the shot so the receiver shows the same impact as the shooter.
    /// </summary>
    public string hitX;                 // Hit X
    public string hitY;                 // Hit Y
    public string hitZ;                 // Hit Z
}

// 37. [Packet_ChangeWeapon]               : 무기 변경
public class Packet_ChangeWeapon : JsonPacketBase
{
    /// <summary>
    /// Same layout as Packet_PlayerInfo, sent when the loadout changes during a match.
    /// </summary>
    public int rifleIndex;              // 라이플 인덱스
    public int scopeIndex;              // 스코프 인덱스
    public int bulletIndex;             // 총알 인덱스
    public int armIndex;                // 펄치 인덱스
}

// 38. [Packet_TurnTimeOut]            : 플레이어 시간 초과
public class Packet_TurnTimeOut : JsonPacketBase
{

} 

// 39. [Packet_EmoticonChat]            : 대화 및 표정
public class Packet_EmoticonChat : JsonPacketBase
{
    public int emoticonIndex;           // 이미지 인덱스
}
