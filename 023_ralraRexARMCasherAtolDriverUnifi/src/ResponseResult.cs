namespace ralraRex.ARMCasher.AtolDriverUnified
{
    /// <summary>
    /// Состояние разбора ответа ККТ и кадр, несущий результат (для ResultStatus.Ready).
    /// </summary>
    public class ResponseResult
    {
        public ResponseResult(ResultStatus status, byte[] data = null)
        {
            Status = status;
            Data = data;
        }

        /// <summary>
        /// Состояние задания
        /// </summary>
        public ResultStatus Status { get; private set; }

        /// <summary>
        /// Кадр с результатом
        /// </summary>
        public byte[] Data { get; private set; }
    }
}
