/// <summary>
/// Game-wide state shared across scenes.
/// </summary>
public static class GameEngine {
	/// <summary>
	/// The stage being played, set by GameManager.InitStage from the scene name (Stage03 gives 3).
	/// </summary>
	public static int stage_num;
}
