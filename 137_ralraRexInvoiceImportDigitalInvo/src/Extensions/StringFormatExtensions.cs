namespace ralraRex.Contracts.Common.Extensions
{
    /// <summary>
    /// string.Format called on the format string ("... {0} ...".format(value)), as XMLReader writes it.
    /// </summary>
    public static class StringFormatExtensions
    {
        public static string format(this string formatString, params object[] args)
        {
            return string.Format(formatString, args);
        }
    }
}
