/*
 * Converts a plugin code and a list of DataRowItem objects to and from XML text through
 * ObjectXmlSerializer, with each property mapped to an element name by its XmlProperty attribute.
 * FromXml parses the text into an XmlDocument before deserializing, and ToXml returns the
 * serialized document's markup as a string.
 */
namespace ralraRex.BusinessObjects
{
    #region Using
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Server;
    using System.Collections.Generic;
    using System.Xml;
    #endregion

    #region SysOptionDataRowItemList
    public class SysOptionDataRowItemList
    {
        #region Fields
        string _pluginMnemocode;

        /// <summary>
        /// Items has no setter, so callers change this one list in place rather than replacing it.
        /// </summary>
        readonly List<DataRowItem> _items = new List<DataRowItem>();
        #endregion

        #region SysOptionDataRowItemList()
        public SysOptionDataRowItemList()
        {
        }
        #endregion

        #region PluginMnemocode
        [XmlProperty("PLUGIN_MNEMOCODE")]
        public string PluginMnemocode
        {
            get { return _pluginMnemocode; }
            set { _pluginMnemocode = value; }
        }
        #endregion

        #region Items
        [XmlProperty("ITEMS")]
        public List<DataRowItem> Items
        {
            get { return _items; }
        }
        #endregion

        #region FromXml()
        public static SysOptionDataRowItemList FromXml(string value)
        {
            var xml = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities that the input
            // refers to.
            xml.XmlResolver = null;
            xml.LoadXml(value);
            return (SysOptionDataRowItemList)ObjectXmlSerializer.FromXml(
                xml, typeof(SysOptionDataRowItemList));
        }
        #endregion

        #region ToXml()
        public static string ToXml(SysOptionDataRowItemList value)
        {
            // InnerXml gives the markup of the document's content as one string.
            return ObjectXmlSerializer.ToXml(value).InnerXml;
        }
        #endregion
    }
    #endregion
}
