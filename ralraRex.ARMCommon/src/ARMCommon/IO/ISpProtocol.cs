namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Обмен через COM-порт: отправка с ожиданием ответа или без него.
    /// </summary>
    public interface ISpProtocol
    {
        byte[] SendData(byte[] data, bool waitAnswer = false);
    }
}
