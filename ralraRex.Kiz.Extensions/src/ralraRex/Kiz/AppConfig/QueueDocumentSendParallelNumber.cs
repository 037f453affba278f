namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Число параллельных потоков отправки документов.
    /// </summary>
    public class QueueDocumentSendParallelNumber : ConfigSetting<byte>
    {
        public QueueDocumentSendParallelNumber()
            : base(4)
        {
        }
    }
}
