using System.Xml;
using ralraRex.MetaData.Client;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
    /// <summary>
    /// Пишет в узел root запроса параметры строки row (одна строка - один узел).
    /// </summary>
    public delegate void AddNodeDelegate(DataRowItem row, XmlNode root);
}
