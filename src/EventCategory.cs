/// <summary>
/// Analytics event categories reported through GoogleAnalyticManager.ReportEvent.
/// </summary>
public enum EventCategory {
	InAppSuccess,
	InAppFail,
	BuyLife,
	BuyKame,
	BuyPower,
	ClickExitMainGame,
	ClickRestartGame,
	LevelPassed,
	LevelPassedBOSS,
	ClickReplayGameVictory,
	LevelFail,
	ClickReplayGameDefeat,
	ClickShopInDefeatScreen
}
