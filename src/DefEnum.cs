/// <summary>
/// Define object/enum list of default.
/// </summary>
public enum PacketHeader {
	/// <summary>
	/// Members take implicit values from 0 in declaration order. Inserting or reordering a header
	/// changes the number that every later header converts to.
	/// </summary>
	StartPacket,
	SendPlayerInfo,
	LoadingComplete,
	StartWait,
	EquipWeapon,
	EquipWeaponCancel,
	MoveAim,
	ShootBullet,
	EmoticonChat,
	TurnTimeOut,
	ChangeWeapon,
	FirstStartCheckNo,
	/// <summary>
	/// Size comes after the last real header, so it equals the header count, which is 12.
	/// </summary>
	Size
}

public enum PlayerActionState {
    Wait,
    Equip,
    FireReady,
    Zoom,
    FireZoomReady,
    Rmove,
    Reload,
    Size
}

/// <summary>
/// Single_Stage is 0 and OfflineBattle is 8, which makes Size 9.
/// </summary>
public enum GamePlayMode {
	Single_Stage, Single_Mode, Single_Mini,
	Multi_1, Multi_2, Multi_3, Multi_4, Multi_5,
	OfflineBattle,
	Size
}

public enum InGameFlowState {
	Initilaize,
	Start,
	Wait,
	Network_Wait,
	Network_TurnStart,
	Network_TurnTimeOut,	
	FlyBullet,
	ReachedBullet,
	End,
	Network_End,
	Size
}

/// <summary>
/// Keys count from 0 up to is_GDPR_EU_Country at 31, so Size is 32. A key added before Size moves
/// Size up by one.
/// </summary>
public enum PrefsKeys {
	ClientDataVersion,
	GameUserId,
	Skey,
	SettingBGM,
	SettingSFX,
	SettingPush,
	PushId,
	LowQuality,
	ViewActiveCutIn,
	PlayerGameSpeed2X,
	EnemyGameSpeed2X,
	NewUnit,
	NewSkill,
	IntroMove,
	NoticeBannerStopShowToday,
	SocialLoginType,
	UserAgreement,
	VoiceDataDownload,
	FirstRunApp,
	WithPlay,
	BattleWatchingReplay,
	ShowedNoticeNo,
	Language,
	ClientBundleVersion,
	ChargeShopPopupDisable,
	TriggerValues,
	ReviewPopupShowCount,
	Vibrate,
	ApplyPrivate,
	isFirstPlay,
	isAgreeGDPR,
	is_GDPR_EU_Country,
	Size
}
