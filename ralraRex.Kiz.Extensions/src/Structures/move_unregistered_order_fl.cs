using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Получатель - физическое лицо
    /// </summary>
    [Serializable]
    public class move_unregistered_order_fl
    {
        public string inn { get; set; }
    }
}
