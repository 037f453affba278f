/*
 * Shows the rejected terminal items from an error XML document as a read-only grid that the user
 * can only close. The constructor converts the document with ToTable and binds the result. The
 * columns are the union of element names across every ITEM, so items that carry different fields
 * still share one table.
 */
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.Client.Core.TCD_Gardelia
{
    /// <summary>
    /// Позиции ТСД, не прошедшие проверку при загрузке (узлы ITEM документа ошибок).
    /// </summary>
    public class FrmTCDErrorView : Form
    {
        private readonly DataGridView gridErrors = new DataGridView();

        public FrmTCDErrorView(XmlDocument doc)
        {
            Text = "Ошибки загрузки данных ТСД";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(700, 400);

            gridErrors.Name = "gridErrors";
            gridErrors.Dock = DockStyle.Fill;
            gridErrors.ReadOnly = true;
            gridErrors.AllowUserToAddRows = false;
            gridErrors.AllowUserToDeleteRows = false;
            gridErrors.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            var btnClose = new Button { Text = "Закрыть", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(gridErrors);
            Controls.Add(btnClose);
            CancelButton = btnClose;

            gridErrors.DataSource = ToTable(doc);
        }

        /// <summary>Строка на каждый ITEM, столбец на каждое поле, что встречается в них.</summary>
        private static DataTable ToTable(XmlDocument doc)
        {
            var table = new DataTable("ERRORS");
            // Only ITEM elements directly under an XML element are read. If none match, the table
            // has neither columns nor rows.
            XmlNodeList items = doc.SelectNodes("//XML/ITEM");
            // The first pass collects the column set, so a field name first seen in a later ITEM
            // still gets a column before any row is filled.
            foreach (XmlNode item in items)
                foreach (XmlNode field in item.ChildNodes)
                    if (field.NodeType == XmlNodeType.Element && !table.Columns.Contains(field.Name))
                        table.Columns.Add(field.Name);
            // The second pass fills the rows, and fields an item lacks stay DBNull. For example,
            // if ITEM 1 has A and B and ITEM 2 has B and C, row 2 shows an empty A. Non-element
            // children such as text or comments are skipped in both passes.
            foreach (XmlNode item in items)
            {
                DataRow row = table.NewRow();
                foreach (XmlNode field in item.ChildNodes)
                    if (field.NodeType == XmlNodeType.Element)
                        row[field.Name] = field.InnerText;
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
