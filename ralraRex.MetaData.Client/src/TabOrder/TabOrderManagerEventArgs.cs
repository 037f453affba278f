using System;
using System.Xml;

namespace ralraRex.MetaData.TabOrder
{
    /// <summary>Обработчик загрузки и сохранения порядка обхода.</summary>
    public delegate void TabOrderManagerEventHandler(object sender, TabOrderManagerEventArgs e);

    /// <summary>
    /// Порядок обхода в XML: при загрузке его кладёт обработчик, при сохранении - менеджер.
    /// </summary>
    public class TabOrderManagerEventArgs : EventArgs
    {
        public TabOrderManagerEventArgs(XmlDocument doc)
        {
            Doc = doc;
        }

        public XmlDocument Doc { get; set; }
    }
}
