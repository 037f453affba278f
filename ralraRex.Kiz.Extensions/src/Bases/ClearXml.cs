namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// "Чистый" XML для хранения в базе и настройках: без объявления и пространств имен.
    /// </summary>
    public class ClearXml : XmlFormat
    {
        public override bool Declaration
        {
            get { return false; }
        }
    }
}
