namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Протокол устройства поверх канала обмена: запрос в ответ.
    /// </summary>
    public interface IDataTransmitionProtocol
    {
        void Connect();

        ResponseData SendMessage(RequestData data);
    }
}
