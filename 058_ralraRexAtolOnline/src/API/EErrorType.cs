/*
 * Lowercase string constants rather than an enum, so they compare directly with raw text. Being
 * const, their values are copied into callers when those are compiled.
 */
namespace ralraRex.AtolOnline.API
{
    /// <summary>
    /// Типы ошибок ККТ.
    /// </summary>
    public static class EErrorType
    {
        public const string None = "none";
        public const string Unknown = "unknown";
        public const string System = "system";
        public const string Driver = "driver";
        public const string Timeout = "timeout";
        public const string Agent = "agent";
    }
}
