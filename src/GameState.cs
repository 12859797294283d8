/// <summary>
/// States of the split game, set by GameControl.
/// </summary>
public enum GameState {
	Menu,
	Playing,
	GameOver
}
