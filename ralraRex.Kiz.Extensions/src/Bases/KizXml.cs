namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// XML документа, отправляемого в ГИС "Маркировка": UTF-8 с объявлением XML, без пространств имен.
    /// </summary>
    public class KizXml : XmlFormat
    {
        public override bool Declaration
        {
            get { return true; }
        }
    }
}
