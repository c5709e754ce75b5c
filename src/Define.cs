// 게임 전체에서 사용하는 열거형 정의

public enum SCENETYPE
{
	  /// <summary>
	  /// Values count up from NONE = 0 in order, so LOGO is 1 and GAME is 8.
	  /// </summary>
	  NONE = 0
	, LOGO
	, MAINLOADING
	, MAIN
	, MISSION
	, SHOP
	, SQUAD
	, SCENARIO
	, GAME
}

public enum FACTION
{
	  /// <summary>
	  /// FRIEND is 0 and ENEMY is 1. Show prints a character's faction by this name.
	  /// </summary>
	  FRIEND = 0
	, ENEMY
}

public enum DIR
{
	  TORIGHT = 0
	, TOLEFT
}

public enum DEBUFTYPE
{
	  NONE = 0
	, SLOW
	, STUN
}

// 업그레이드 테이블의 레벨 타입 (UpgradeInfo._leveltype)
public enum UPGRADELEVELTYPE
{
	  /// <summary>
	  /// The numbering runs from HIREMAN = 0 to KNOCKBACKPOWER = 18, so values depend on
	  /// declaration order.
	  /// </summary>
	  HIREMAN = 0
	, BUYWEAPON
	, MISSILEDAMAGE
	, MISSILERELOADNUM
	, MISSILESHOOTNUM
	, MISSILESPEED
	, OBJ_HP
	, UPGRADEINDEX
	, PRICE_UP
	, REPAIR
	, CASTLE_HP
	, AUTOREPAIR
	, SPRITE
	, UISPRITE
	, GOLDMINERATE
	, CRITICALRATE
	, REDUCERELOAD
	, PIERCERATE
	, KNOCKBACKPOWER
}

public enum MESSAGEBOXTYPE
{
	  MESSAGE = 0
	, YESNO
}

public enum SKILLBUTTONTYPE
{
	  /// <summary>
	  /// The battle's weapon button uses PLAY, and its six item buttons use SHOP.
	  /// </summary>
	  PLAY = 0
	, SHOP
}

public enum UISCENE
{
}
