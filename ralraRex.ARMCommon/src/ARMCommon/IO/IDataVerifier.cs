namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Решает, получен ли ответ устройства полностью (по протоколу конкретного устройства).
    /// </summary>
    public interface IDataVerifier
    {
        bool RecievingCompleted(byte[] response);

        bool RecievingCompleted(string response);
    }
}
