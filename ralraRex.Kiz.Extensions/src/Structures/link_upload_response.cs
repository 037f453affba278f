using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Ссылка на квитанцию
    /// </summary>
    [Serializable]
    public class link_upload_response
    {
        public string link { get; set; }
    }
}
