/*
 * Two states, Menu then Play, separate from the global three-state GameState.
 */
namespace BuggyDrift
{
    public enum GameState
    {
        Menu,
        Play
    }
}
