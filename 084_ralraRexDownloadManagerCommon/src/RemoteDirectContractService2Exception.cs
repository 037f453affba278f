using System;
using System.Runtime.Serialization;

namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// Ошибка удалённого сервиса госконтрактов (версии 2 и 3); причина во внутреннем исключении.
    /// </summary>
    [Serializable]
    public class RemoteDirectContractService2Exception : Exception
    {
        public RemoteDirectContractService2Exception(string message, Exception innerException) : base(message, innerException) { }

        protected RemoteDirectContractService2Exception(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
