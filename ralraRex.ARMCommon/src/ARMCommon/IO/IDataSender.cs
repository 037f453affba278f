namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Отправка запроса устройству и получение ответа.
    /// </summary>
    public interface IDataSender
    {
        void Connect();

        byte[] SendData(byte[] package);

        string SendData(string request);

        void Dispose();
    }
}
