namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Элемент строки состояния списка: формат (string.Format) рассчитанного значения.
    /// </summary>
    public class StatusInfoItem
    {
        private string format = "{0}";

        public string Format
        {
            get { return format; }
            set { format = string.IsNullOrEmpty(value) ? "{0}" : value; }
        }
    }
}
