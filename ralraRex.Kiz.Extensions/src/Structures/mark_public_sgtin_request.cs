using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос публичных сведений о SGTIN
    /// </summary>
    [Serializable]
    public class mark_public_sgtin_request
    {
        public mark_public_sgtin_filter filter { get; set; }
    }
}
