/// <summary>
/// States of the colour-switch game, set by SFGameController.
/// </summary>
public enum SFGameState {
	menu,
	playing,
	paused
}
