using System.Xml;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Параметр расчёта заявки: его название, класс, тип и сохранение в xml.
    /// </summary>
    public interface IRequestParam
    {
        void ToXml(XmlNode node);
        void FromXml(XmlNode node);
        string Name { get; }
        string ClassName { get; }
        RequestParameterType ParamType { get; }
    }
}
