namespace Assets.scripts.enums
{
    /// <summary>
    /// Pick-3 play types, the chance IDs of the Pick-3 board: straight, box, front pair, back
    /// pair, split pair and any.
    /// </summary>
    public enum EnumCardTypeP3
    {
        ST = 1,
        BX,
        FP,
        BP,
        SP,
        AT
    }
}
