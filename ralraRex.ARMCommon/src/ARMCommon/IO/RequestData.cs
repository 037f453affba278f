namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Данные запроса к устройству.
    /// </summary>
    public class RequestData
    {
        public byte[] Data { get; set; }
    }
}
