namespace Assets.scripts.Games
{
    /// <summary>
    /// GameController of the 100D board.
    /// </summary>
    public class GameController100D : GameController
    {
    }
}
