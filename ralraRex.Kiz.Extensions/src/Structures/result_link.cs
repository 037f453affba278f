using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Ссылка на документ
    /// </summary>
    [Serializable]
    public class result_link
    {
        public string link { get; set; }
    }
}
