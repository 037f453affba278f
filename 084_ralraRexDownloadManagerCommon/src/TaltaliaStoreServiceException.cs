using System;
using System.Runtime.Serialization;

namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// Ошибка обмена с локальным сервисом интернет-магазина; причина во внутреннем исключении.
    /// </summary>
    [Serializable]
    public class TaltaliaStoreServiceException : Exception
    {
        public TaltaliaStoreServiceException(string message, Exception innerException) : base(message, innerException) { }

        protected TaltaliaStoreServiceException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
