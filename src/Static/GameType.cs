/*
 * Numbers the game types and wheel layouts. GameType starts at 1 and counts up implicitly, so
 * Andar_Bahar is 2 and G2D is 23. G220 jumps to 34 and G100D to 40, which makes G20D 41 and GP3
 * 42.
 */
namespace Static
{
    public enum GameType
    {
        G1D = 1,
        Andar_Bahar,
        Triple_Chance,
        Amerikan_Roulette,
        European_Roulette,
        Mini_Roulette,
        Card_Joker,
        Card_16,
        Card_24,
        Card_12Twist,
        DoubleTwist,
        TripleTwist,
        Card52,
        Card16Twist,
        Spin2WinTwist,
        LC10,
        LC12,
        LCHorse,
        Card120,
        RouletteSpin,
        LCard,
        G4D,
        G2D,
        /// <summary>
        /// Values 24 to 33 and 35 to 39 are unused, so casting one of those ints gives an unnamed
        /// GameType.
        /// </summary>
        G220 = 34,
        G100D = 40,
        G20D,
        GP3,
    }

    /// <summary>
    /// Implicit values run Single 0, Double 1 and Triple 2.
    /// </summary>
    public enum WheelPosition
    {
        Single,
        Double,
        Triple,
    }
}
