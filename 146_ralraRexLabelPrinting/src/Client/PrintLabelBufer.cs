/*
 * Prints labels for the entries held in the shared LabelBuffer instead of the grid selection.
 * Execute passes no items and false to the inherited Execute, GetLots rebuilds the items from the
 * buffer keys, and the action is enabled only while the buffer holds something. When the user
 * closes the print form, they can choose to clear the buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.Client
{
    public class PrintLabelBufer : LabelPrintAction
    {
        public override void Execute(IGridController gridController, System.Data.DataRow row)
        {
            Execute(gridController, null, null, false);
        }

        public override List<BusinessObjects.LABEL_PRINT_LOT> GetLots(System.Collections.Generic.IEnumerable<DataRowItem> items)
        {
            // Discards the incoming items and builds one item per buffer key.
            items = LabelBuffer.Instance.Buffer.Select(s => s.Key).ToList().ConvertAll(g => new DataRowItem(0, g, null, null));

            var doc = ObjectXmlSerializer.ToXml(items, "ITEM");

            // The reader is disposed once its rows have been collected.
            using (var proc = CustomDataService.ExecStoredProc("LABEL_PRINT_GET_LABEL_PRINT_LOT",
                                                       CustomDataService.CreateNullableSqlParameter("@XMLDATA",
                                                                                                    System.Data.SqlDbType.NText,
                                                                                                    doc.InnerXml)))
            {
                return proc.AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.LABEL_PRINT_LOT>>().Collection;
            }
        }

        protected override void CustomizeForm(LabelPrintForm form)
        {
            form.FormClosing += OnFormClosing;
        }

        /// <summary>
        /// Asks only when the user closes the form and the buffer is not empty. Yes clears the
        /// buffer and closes, No closes and keeps the buffer, and Cancel keeps the form open.
        /// </summary>
        private static void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing || LabelBuffer.Instance.Buffer.Count == 0)
            {
                return;
            }

            var clearBuffer = MessageBox.Show("Очистить буфер?", "Вопрос",
                                                     MessageBoxButtons.YesNoCancel,
                                                     MessageBoxIcon.Question);
            switch (clearBuffer)
            {
                    case DialogResult.Yes:
                    LabelBuffer.Instance.ClearBuffer();
                    break;
                    case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        public override bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            var enabled = LabelBuffer.Instance.Buffer.Any();
            return enabled;
        }
    }
}
