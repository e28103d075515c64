/// <summary>
/// 게임 서비스 업적: 스테이지 클리어 (스테이지 순서)
/// </summary>
public enum AchievementNames
{
	Chapter1_Stage1_Clear,
	Chapter1_Stage2_Clear,
	Chapter1_Stage3_Clear,
	Chapter1_Stage4_Clear,
	Chapter1_Stage5_Clear,
	Chapter1_Stage6_Clear,
	Chapter1_Stage7_Clear,
	Chapter1_Stage8_Clear,
	Chapter1_Stage9_Clear,
	Chapter1_Stage10_Clear,
	Chapter2_Stage1_Clear,
	Chapter2_Stage2_Clear,
	Chapter2_Stage3_Clear,
	Chapter2_Stage4_Clear,
	Chapter2_Stage5_Clear,
	Chapter2_Stage6_Clear,
	Chapter2_Stage7_Clear,
	Chapter2_Stage8_Clear,
	Chapter2_Stage9_Clear,
	Chapter2_Stage10_Clear,
}

/// <summary>
/// 게임 서비스 리더보드
/// </summary>
public enum LeaderboardNames
{
	BestScore,
}
