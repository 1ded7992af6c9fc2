/*
 * Declares the shared enums used across the game, nested in E so callers write E.SFXTYPE.GACHA and
 * so on. Several are cast to int and used as indexes, as GotchaManager does with
 * (int)E.SAVEDATATYPE.COIN into the save table. Inserting or reordering members therefore changes
 * which slot a name reaches. Members with no explicit value count up from the one before, so many
 * values are fixed implicitly. The costume unlock enums share one numbering across several types.
 */
using UnityEngine;

public class E {

	public enum PARTICLE_TYPE{
		ALL=0,
		POLLEN,
		FIREFLY,
		RAIN,
		SNOW,
		SPACE,
		NINJA,
		CANDY,
		MONEY,
		SUSHICHEF,
		PANDA,
		BEIJING,
		HWANGJINI,
		TURKEY,
		SANTA,
		ALICE,
		SKULLPRINCESS,
    FIREELF,
	}
	
	/// <summary>
	/// Cast to int and used as the row index into GLManager.saveDataTableList: COIN is 1,
	/// SELECTEDCOSTUMEID is 5 and OWNEDCOSTUMESID is 6.
	/// </summary>
	public enum SAVEDATATYPE{
		HIGHSCORE=0,
		COIN,
		GIFTINDEX,
		GIFTTIME,
		RATE,
		SELECTEDCOSTUMEID,
		OWNEDCOSTUMESID,
	}
	
	public enum LABELTYPE{
		GIFTTIME=0,
		GETGIFT,
		SHOWAD,
		GETCOSTUME,
		RATE,
		REQUIRECOIN,
		BUYCOSTUME,
	}
	
	/// <summary>
	/// Passed to SoundManager.PlaySFX by member, as CloudInfo and GotchaManager do; values count up
	/// from PUTTING=0, so SUCCESS_GENERAL is 21.
	/// </summary>
	public enum SFXTYPE{	
		PUTTING=0,
		BUTTON,
		BUTTON_EXPEND,
		BUTTON_CANT,
		BUTTON_FALLDOWN,
		BUTTON_PAPER,
		COS_NOTOWNED,
		COS_OWNED,
		COS_LOCKED,
		GACHA,
		TRUMPET,
		FREECOIN_IDLE,
		FREECOIN_PLAY,
		SWING_WEAK,
		SWING_MEDIUM,
		SWING_STRONG,	
		BALL_BOUNCE,		
		WATER_DROP,
		WIND_WEAK,
		WIND_MEDIUM,
		WIND_STRONG,			
		SUCCESS_GENERAL,
		SUCCESS_PERFECT,
		LIFE_UP,
		FAIL,		
		GAMEOVER,
		BESTSCORE,
		LABEL_FLY,
		GNOME_POINT,
		TUTORIAL_DRAG,
		TUTORIAL_TOUCH,
		TUTORIAL_UP,
		GACHA_FRONT,
		AD_COIN,
		ADGOD_POPUP,
		DEVIL_POPUP,
		DEVIL_MOVE,
		DEVIL_DISAPPEAR,
		GNOME_JUMP,
		LOCK_OPEN,
		FOG_OPEN,
		BALL_CHARGE,
		SM_BALLSET,
		SM_CHARACTERDRIVE,
		SM_CHARACTERPULL,
		SM_INTRO,
		SM_PAGE,
		SM_STAGEOPEN,
		SM_MEDALGET,
		SM_STAGEENTER,
  };
	
	public enum BGMTYPE{
		INGAME=0,
		/// <summary>
		/// MAX_BGMTYPE is 1, one past the last real member, so it equals the member count.
		/// </summary>
		MAX_BGMTYPE,
	}
	
  public enum UI_ANIM_TYPE
  {
    HOME_IN,
    HOME_PLAY,
    RESULT_IN,
    PRACTICE_PLAY
  };

	public enum VIEWTYPE
	{
		DAY,
		NIGHT,
		SUNSET,
  };
	
	public enum UITYPE
	{
		START,
		FIRST_START,
		TITLE,
		SCORE,
		PAUSE,
		COIN,		
		BESTLABEL,		
		NEWBESTLABEL,		
		SHARE,
		RESTART,		
		PRACTICE,
		EXPANDMENU,
		GAMECENTERRESULT,
		GAMECENTERHOME,
		EVERYPLAYMENU,
    COSTUME,
    LIFE,
    BACKGROUND,
    EVERYPLAY_RESULT_MENU,
    MISSED,
    STARTBESTLABEL,
    EVERYPLAY_RESULT_LINK,
    ADLIFE,
    REC,
    GO_HOME,
    EVERYPLAY_PRACTICE,
    AD_LABEL_COIN,
    RENEW_SCORE,
    PERFECT_SCORE,
    STAGE_MODE,
    STAGEMODE_BALL,
    STAGE_MODE_RESULT,
	};
	
	public enum POPUP_TYPE{
		PAUSE=0,
		FREEGIFT,
		STORE,
		EXIT,
		HOW_TO_CANCEL,
		PRACTICE,
		WIND_TUTORIAL,
    SNAPSHOT,
    NULL,
    NO_AD_CHECK,
    COSTUME,
    HIDDEN,
    AD_GOD,
    INFO,
    CREDIT,
    GAMECENTER,
    NO_PRACTICE,
    FUNCTIONAL_COSTUME,
    FUNCTIONAL_COSTUME_PURCHASED,
    JUMP_DEVIL,
    STAGEMODE_REWARD,
    STAGEMODE_READY,
    STAGEMODE_NEEDBALL,
    OPEN_LOCK,
    MEDAL_REWARD,
	};
	
	public enum REWARD_TYPE
	{
		/// <summary>
		/// NONE is -1, so COIN takes 0 and COSTUME takes 1.
		/// </summary>
		NONE = -1,
		COIN,
		COSTUME,
	};
	
	public enum EXPAND_MENU_TYPE{
		OPTION=0,	
		EVERYPLAY,
		EVERYPLAY_PRACTICE,
		GAMECENTER_HOME,
		GAMECENTER_RESULT,
    NULL
	};
	
	public enum WIND_DIRECTION_TYPE
	{
		LEFT=0,
		RIGHT,
	}
		
	public enum PARTICLE_WIND_INDEX{
		/// <summary>
		/// DEFAULT is 0, the left strengths take 1 to 3 and the right ones 4 to 6, so a right index
		/// is the matching left index plus 3.
		/// </summary>
		DEFAULT=0,
		LEFT_WEAK,
		LEFT_MIDDLE,
		LEFT_STRONG,	
		RIGHT_WEAK,
		RIGHT_MIDDLE,
		RIGHT_STRONG,
	}	
	
	public enum PLAYER_ANIMATION_TYPE{
		IDLE,
		START,
		MOVE,
		SWING0,
		SWING1,
		SWING2,
		WIN,
		LOSE,
		/// <summary>
		/// Last member with value 8, equal to the count of the eight states before it.
		/// </summary>
		MAX_PPLAYER_ANIMATION_TYPE,
	};
	
	public enum DATETYPE{
		YEAR=0,
		MONTH,
		DAY,
		HOUR,
		MINUTE,
		SECOND
	}
	
	public enum PARTICLE_BALL_INDEX{
		PIRATEKING=0,
		GHOSTTEEN,
		CANDY,
		EXPLORER,
		ZOMBIE,
		NINJA,
		SNOW,
		WICKED,
		COWBOY,
		BILLYBOB,
		DONTRIUMP,
		SUSHICHEF,
		PANDA,
		BEIJING,
		HWANGJINI,
		TURKEY,
		SANTA,
		ALICE,
    SKULLPRINCESS,
    FIREELF,
	}
	/// <summary>
	/// Names match PARTICLE_BALL_INDEX member for member, but several share a value: CANDY,
	/// EXPLORER and ZOMBIE are all 1. Casting to int is exact, but Enum.ToString on a shared value
	/// may return any name that holds it.
	/// </summary>
	public enum PARTICLE_BALL_EMISSION{
		PIRATEKING=2,
		GHOSTTEEN=2,
		CANDY=1,
		EXPLORER=1,
		ZOMBIE=1,
		NINJA=2,
		SNOW=5,
		WICKED=1,
		COWBOY=2,
		BILLYBOB=1,
		DONTRIUMP=1,
		SUSHICHEF=1,
		PANDA=1,
		BEIJING=1,
		HWANGJINI=1,
		TURKEY=1,
		SANTA=1,
		ALICE=1,
    SKULLPRINCESS=1,
    FIREELF=2,
	}
	
	public enum DEVICE_STATE
	{
		UP,DOWN
	}
	
	public enum COSTUMESTATE{
		NOTOWNED = 0,
		OWNED,
	};

	public enum ACHIEVEMENT_TYPE
	{
		Golf_Par = 0,
		Golf_Buddy,
		Golf_Perfect,
		Golf_Perfect_50,
		Golf_Perfect_100,
		Golf_Perfect_150,
		Golf_Combo_5,
		Golf_Combo_10,
		Golf_Combo_15,
		Golf_Swing_100,
		Golf_Swing_500,
		Golf_Swing_1000,
		Golf_Swing_2000,
		Golf_Swing_3000,
		Golf_Swing_5000,
		Golf_Swing_10000,
		Golf_Score_10,
		Golf_Score_30,
		Golf_Score_50,
		Golf_Score_100,
		Golf_Score_1000,
		Golf_Score_2000,
		Golf_Score_5000,
		Golf_Score_10000,
		Golf_Gotcha_10,
		Golf_Gotcha_20,
		Golf_Gotcha_50,
		Golf_OB_R_50,
		Golf_OB_R_100,
		Golf_OB_L_10,
		Golf_OB_U_10,
		Golf_OB_U_50,
		Golf_Hazard_10,
		Golf_Hazard_50,
		Golf_Hazard_100,
	}

	// 코스튬 해금 조건
	public enum COSTUME_UNLOCK_CONDITION_TYPE
	{
		/// <summary>
		/// Each category value equals the id of its first sub-condition in the enums below, and the
		/// gaps (4, 10, 12, 13) are the extra sub-conditions. For example, INGAME_HIGHSCORE=11 sits
		/// beside HIGHSCORE_250=12 and HIGHSCORE_500=13.
		/// </summary>
		DEFAULT = 0,
		GOTCHA = 1,
		/// <summary>
		/// STORE has no explicit value and takes 2 from GOTCHA=1.
		/// </summary>
		STORE,
		INGAME_HOLEINONE = 3,
		INGAME_BACKSHOT = 5,
		INGAME_HIGHSHOT = 6,
		INGAME_WATERHAZARD = 7,
		INGAME_SOUNDONOFF = 8,
		INGAME_TOTALSCORE = 9,
		INGAME_HIGHSCORE = 11,
		SHARE_FACEBOOK = 14,
		INGAME_PERFECT_ONE_ROUND = 15,
		INGAME_PERFECT_TOTAL = 16,
		INGAME_CLOUD_POP = 17,
		INGAME_NO_FAIL_COMBO = 18,
		/// <summary>
		/// MAX follows 18, so it is 19.
		/// </summary>
		MAX,
	};

	// 홀인원 타입 코스튬 해금 조건
	public enum COSTUME_UNLOCK_CONDITION_BY_HOLEINONE_TYPE
	{
		/// <summary>
		/// MAX here is 5, one past the last id.
		/// </summary>
		INGAME_HOLEINONE_5 = 3,
		INGAME_HOLEINONE_10 = 4,
		MAX
	}

	// 백샷 타입 코스튬 해금 조건
	public enum COSTUME_UNLOCK_CONDITION_BY_BACKSHOT_TYPE
	{
		INGAME_BACKSHOT_1 = 5,
		MAX
	}

	// 하이샷 타입 코스튬 해금 조건
	public enum COSTUME_UNLOCK_CONDITION_BY_HIGHSHOT_TYPE
	{
		INGAME_HIGHSHOT_2_2 = 6,
		MAX
	}

	// 워터해저드 타입 코스튬 해금 조건
	public enum COSTUME_UNLOCK_CONDITION_BY_WATERHAZARD_TYPE
	{
		INGAME_WATERHAZARD_3 = 7,
		MAX
	}

	// 사운드온오프 타입 코스튬 해금 조건
	public enum COSTUME_UNLOCK_CONDITION_BY_SOUNDONOFF_TYPE
	{
		INGAME_SOUNDONOFF_10 = 8,
		MAX
	}

	// 누적 타입 코스튬 해금 조건
	public enum COSTUME_UNLOCK_CONDITION_BY_TOTALSCORE_TYPE
	{
		INGAME_CUMULATIVE_SCORE_500 = 9,
		INGAME_CUMULATIVE_SCORE_2000 = 10,
		MAX
	}
	// 최고점수 타입 코스튬 해금 조건
	public enum COSTUME_UNLOCK_CONDITION_BY_HIGHSCORE_TYPE{
		INGAME_HIGHSCORE_100 = 11,
		INGAME_HIGHSCORE_250 = 12,
		INGAME_HIGHSCORE_500 = 13,
		MAX
	}

	public enum JUMP_TYPE{
		CONSUME_AD,
		CONSUME_LIFE
	};

	public enum SPLATTER_TYPE{
		BASIC,
		WATER
	}

	public enum MEDAL_REWARD_TYPE{
		KUNGFU,
		SAMURAI,
		BEIJINGOPERAWOMAN,
		MARSALIEN,
		ALICE,
		SKULLPRINCESS
	}

	public enum STAGEMODE_SAVE_DATA_TYPE{
		CURSTAGE = 0,
		BALL,
		OPEN_AREA,
		MEDAL
	}
}
