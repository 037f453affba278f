namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Число параллельных потоков запроса сведений об отправке.
    /// </summary>
    public class QueueGetRequestInfoParallelNumber : ConfigSetting<byte>
    {
        public QueueGetRequestInfoParallelNumber()
            : base(4)
        {
        }
    }
}
