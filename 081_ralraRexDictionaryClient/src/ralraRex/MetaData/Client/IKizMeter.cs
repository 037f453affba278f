namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Главная форма, показывающая счётчик КИЗ строки документа (сколько отсканировано из
    /// скольких).
    /// </summary>
    public interface IKizMeter
    {
        void ShowKizMeter(int scanned, int total);

        void HideKizMeter();
    }
}
