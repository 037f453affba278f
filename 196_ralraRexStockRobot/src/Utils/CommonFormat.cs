/*
 * Holds one shared constant, the named minimum length of 27 for GtinSgtin values.
 */
namespace ralraRex.StockRobot.Utils
{
    public static class CommonFormat
    {
        public const int MinLengthGtinSgtin = 27;
    }
}
