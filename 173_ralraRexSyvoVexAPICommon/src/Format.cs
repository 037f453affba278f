/*
 * Shared string constants for a hyphen and a single space.
 */
namespace ralraRex.SyvoVexAPI.Common
{
    public static class Format
    {
        public const string Defis = "-";
        public const string Space = " ";
    }
}
