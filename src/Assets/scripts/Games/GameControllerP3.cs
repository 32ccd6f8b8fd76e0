namespace Assets.scripts.Games
{
    /// <summary>
    /// GameController of the Pick-3 board.
    /// </summary>
    public class GameControllerP3 : GameController
    {
    }
}
