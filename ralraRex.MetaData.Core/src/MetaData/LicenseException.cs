using System;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Лицензия не найдена, не прошла проверку или не даёт модуль.
    /// </summary>
    [Serializable]
    public class LicenseException : Exception
    {
        public LicenseException(string message)
            : base(message)
        {
        }

        public LicenseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected LicenseException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
