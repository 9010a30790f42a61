/// <summary>
/// Screen names reported to analytics.
/// </summary>
public enum ScreenTrack {
	MenuScene,
	MapScene,
	ShopScene
}
