using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.AtolDriverUnified
{
    /// <summary>
    /// Представляет собой результат выполнения команды ККТ
    /// </summary>
    public class AtolResponseData : ResponseData
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public AtolResultDescription ErrorDescription { get; set; }
        
        /// <summary>
        /// образовывается пустой экземпляр
        /// </summary>
        public AtolResponseData() { }

        /// <summary>
        /// Wraps the raw reply bytes as received, still masked and still framed.
        /// </summary>
        public AtolResponseData(byte[] data) : base(data) { }
    }
}
