namespace Assets.scripts.Games
{
    /// <summary>
    /// Chance IDs of the 100D side bets; the series are chances 1 to 10.
    /// </summary>
    public enum G100D_ID
    {
        Even = 11,
        Odd,
        Low,
        High,
        Color,
        Black,
        ChanceHorizontal1,
        ChanceHorizontal2,
        ChanceVerticle1,
        ChanceVerticle2
    }
}
