namespace ralraRex.ARMBusinessLogic
{
    /// <summary>Строка бонусов провизора: показатель и его значение.</summary>
    public class BONUS
    {
        public string NAME { get; set; }

        public decimal QUANTITY { get; set; }
    }
}
