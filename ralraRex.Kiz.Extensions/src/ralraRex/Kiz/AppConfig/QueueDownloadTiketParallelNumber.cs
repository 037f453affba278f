namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Число параллельных потоков загрузки квитанций.
    /// </summary>
    public class QueueDownloadTiketParallelNumber : ConfigSetting<byte>
    {
        public QueueDownloadTiketParallelNumber()
            : base(4)
        {
        }
    }
}
