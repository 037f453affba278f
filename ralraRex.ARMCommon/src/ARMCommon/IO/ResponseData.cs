namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Ответ устройства: байты (двоичные протоколы) или текст (текстовые протоколы).
    /// </summary>
    public class ResponseData
    {
        public ResponseData()
        {
        }

        public ResponseData(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; set; }

        public string Response { get; set; }
    }
}
