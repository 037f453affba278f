using System.Xml;

namespace ralraRex.Contracts.BusinessObjects
{
    /// <summary>
    /// Объект договоров, который сохраняется на сервер в виде XML.
    /// </summary>
    public interface IContractsXML
    {
        /// <summary>
        /// Записать поля объекта в узел XML
        /// </summary>
        void ToXml(XmlNode node);
    }
}
