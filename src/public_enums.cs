using UnityEngine;

public enum GameState
{
	InPlay,
	Paused,
	StartMenu,
	GameOver,
	GameCompleted
}

public enum InGameState
{
	START_MENU,
	MATCH_INTRO,
	CAMERA_SHOW,
	PLAYING,    // 	플레이
	TRAINING,
	TRAINING_FINISH,
	PREPARE_TO_KICK_OFF, //	킥오프 준비 카메라 last frame
	KICK_OFF, //	킥오프 시작 휘슬
	PRE_GOAL, //_ball_trigger가 true가 되는 구간, 골 카메라로 트렌지션 타는 중
	GOAL, // 	프리 골 이후부터 골차 관리까지
	BLOW_FINAL_WHISTLE,
	MATCH_OVER
}

public enum MUSIC
{
	THEME,
	GAME_PLAY,
	CELEBRATION
}

/// <summary>
/// TOURNAMENT is 0 and LEAGUE is 1 here, but 2 and 3 in eKindCompetition, so converting between
/// these enums by number mismatches them.
/// </summary>
public enum TROPYTYPE
{
	TOURNAMENT,
	LEAGUE
}
    
public enum TeamType
{
	HOME,
	AWAY
}

public enum eKindCompetition
{
	FRIENDLY, // 친선
	ONLINE, // 온라인
	TOURNAMENT, // 챔피언쉽
	LEAGUE, // 리그
	ESPORTS // E스포츠
}
