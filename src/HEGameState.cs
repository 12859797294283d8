/// <summary>
/// States of the highway racer, set by HEGameController.
/// </summary>
public enum HEGameState
{
    Menu,
    Play
}
