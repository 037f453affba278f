using System.Collections.Generic;

namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Ответ API на загрузку: признак успеха и сообщения по позициям
    /// </summary>
    public class PrinoToApiResponse
    {
        public PrinoToApiResponse()
        {
            Messages = new List<PrinoToApiMessage>();
        }

        public PrinoToApiResponse(bool result) : this()
        {
            Result = result;
        }

        public bool Result { get; set; }

        public List<PrinoToApiMessage> Messages { get; set; }
    }
}
