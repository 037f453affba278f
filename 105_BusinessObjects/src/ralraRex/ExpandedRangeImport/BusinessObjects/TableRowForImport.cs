using System.Data;
using System.Xml;

namespace ralraRex.ExpandedRangeImport.BusinessObjects
{
    /// <summary>
    /// Строка импортируемой таблицы: читается из внешней базы и пишется узлом XML-пакета.
    /// </summary>
    public interface TableRowForImport
    {
        void FromReader(IDataReader reader);
        void ToXml(XmlNode root);
    }
}
