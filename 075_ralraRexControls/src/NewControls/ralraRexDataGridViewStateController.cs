/*
 * Saves a DataGridView's column layout to XML and applies it again later. Export writes one column
 * element per grid column under a columns root, recording the data property name, visibility,
 * width and display index. Import finds every column element, matches each to a grid column by
 * DataPropertyName, and applies only the attributes that are present and parse. Entries that match
 * no column are skipped. Both methods rely on the constants below, so they define the stored
 * format.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls
{
    /// <summary>
    /// 保存并读取DataGridView格状态
    /// </summary>
    public class ralraRexDataGridViewStateController
    {
        /// <summary>
        /// Renaming any of these makes documents saved earlier match nothing on Import, so no
        /// column state would be applied.
        /// </summary>
        const string LIST_ELEMENT = "columns";
        const string COLUMN_ELEMENT = "column";

        const string MAPPING_NAME_ATTRIBUTE = "mappingname";
        const string VISIBILITY_ATTRIBUTE = "visibility";
        const string WIDTH_ATTRIBUTE = "width";
        const string DISPLAY_INDEX_ATTRIBUTE = "displayindex";

        public static XmlDocument Export(DataGridView grid)
        {
            XmlDocument doc = new XmlDocument();
            // The encoding and standalone arguments are empty strings, so the declaration omits
            // those attributes.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", string.Empty, string.Empty));

            XmlNode root = doc.CreateNode(XmlNodeType.Element, LIST_ELEMENT, string.Empty);

            foreach (DataGridViewColumn c in grid.Columns)
            {
                XmlNode node = doc.CreateNode(XmlNodeType.Element, COLUMN_ELEMENT, string.Empty);

                XmlAttribute mappingName = doc.CreateAttribute(MAPPING_NAME_ATTRIBUTE);
                mappingName.Value = c.DataPropertyName;

                XmlAttribute visibility = doc.CreateAttribute(VISIBILITY_ATTRIBUTE);
                // Stored as "1" or "0"; Import treats any value other than "1" as hidden.
                visibility.Value = c.Visible ? "1" : "0";

                XmlAttribute width = doc.CreateAttribute(WIDTH_ATTRIBUTE);
                width.Value = c.Width.ToString();

                XmlAttribute displayIndex = doc.CreateAttribute(DISPLAY_INDEX_ATTRIBUTE);
                displayIndex.Value = c.DisplayIndex.ToString();

                node.Attributes.Append(mappingName);
                node.Attributes.Append(visibility);
                node.Attributes.Append(width);
                node.Attributes.Append(displayIndex);

                root.AppendChild(node);
            }

            // The root is attached only after all column nodes are added, making it the document
            // element.
            doc.AppendChild(root);

            return doc;
        }

        public static void Import(DataGridView grid, XmlDocument state)
        {
            // "//" selects column elements at any depth, not only direct children of the columns
            // root.
            XmlNodeList nodes = state.SelectNodes("//" + COLUMN_ELEMENT);
            foreach (XmlNode node in nodes)
            {
                XmlAttribute mappingName = (XmlAttribute)node.Attributes.GetNamedItem(MAPPING_NAME_ATTRIBUTE);
                if (mappingName != null)
                {
                    DataGridViewColumn column = null;
                    // Only the first column with a matching DataPropertyName is used, so columns
                    // that share an empty or duplicate value cannot be told apart.
                    foreach (DataGridViewColumn c in grid.Columns)
                    {
                        if (c.DataPropertyName == mappingName.Value)
                        {
                            column = c;
                            break;
                        }
                    }

                    if (column != null)
                    {
                        XmlAttribute visibility = (XmlAttribute)node.Attributes.GetNamedItem(VISIBILITY_ATTRIBUTE);
                        if (visibility != null)
                        {
                            column.Visible = visibility.Value == "1";
                        }

                        XmlAttribute width = (XmlAttribute)node.Attributes.GetNamedItem(WIDTH_ATTRIBUTE);
                        if (width != null)
                        {
                            int w = 0;
                            if(int.TryParse(width.Value, out w))
                            {
                                column.Width = w;
                            }
                        }

                        XmlAttribute displayIndex = (XmlAttribute)node.Attributes.GetNamedItem(DISPLAY_INDEX_ATTRIBUTE);
                        if (displayIndex != null)
                        {
                            int i = 0;
                            if (int.TryParse(displayIndex.Value, out i))
                            {
                                // Clamped to the last valid index; for example, a stored 7 on a
                                // five-column grid becomes 4. Each assignment shifts other
                                // columns' display indices, so the result depends on node order.
                                column.DisplayIndex = Math.Min(i, grid.Columns.Count - 1);
                            }
                        }
                    }
                }
            }
        }
    }
}
