using ralraRex.Kiz.Extensions.Traces;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Не получено подтверждение операции из ГИС "Маркировка".
    /// </summary>
    public class GTINAcceptFault : GTINFault
    {
        public GTINAcceptFault()
            : base("Не получено подтверждение операции из ГИС \"Маркировка\"")
        {
        }
    }
}
