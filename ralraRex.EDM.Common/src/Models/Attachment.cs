namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Вложение документа, полученное от оператора ЭДО
    /// </summary>
    public class Attachment
    {
        public string FileName { get; set; }
        public byte[] Data { get; set; }
    }
}
