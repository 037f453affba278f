namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Кассир, пробивший чек: имя и ИНН (теги 1021, 1203 ФФД).
    /// </summary>
    public class KkmCashierInfo
    {
        public KkmCashierInfo(string name, string inn)
        {
            Name = name;
            Inn = inn;
        }

        public string Name { get; private set; }

        public string Inn { get; private set; }
    }
}
