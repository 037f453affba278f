/*
 * Static layer for replication session telemetry used by the UI. LoadList and RecalcTelemetry hand
 * their calls straight to ReplicationSessionTelemetryBl. Export2Excel is handled entirely in the
 * UI: it writes the passed DevExpress grid to a file the user chooses.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;

using ralraRex.MetaData.Core;
using ralraRex.Replication;

using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using ReplicationLib;

namespace ReplicationUI.Telemetry
{
    public class ReplicationSessionTelemetryController
    {
        #region ReplicationSession
        /// <summary>
        /// Получает телеметрию
        /// </summary>
        public static List<REPLICATION_SESSION_TELEMETRY> LoadList(XDocument queryParams)
        {
            return ReplicationSessionTelemetryBl.LoadList(queryParams);
        }

        /// <summary>
        /// Пересчитать
        /// </summary>
        public static void RecalcTelemetry(XDocument queryParams)
        {
            ReplicationSessionTelemetryBl.RecalcTelemetry(queryParams);
        }

        /// <summary>
        /// Эксортирует телеметрию
        /// </summary>
        public static void Export2Excel(XDocument queryParams, GridControl aGridControlTelemetry)
        {
            // An information message box appears first and must be dismissed before the save
            // dialog opens.
            MessageBox.Show("Демо режим.", "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information);

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
            // FilterIndex is one-based, so 2 preselects the all-files filter rather than the Excel
            // one.
            saveFileDialog1.FilterIndex = 2;
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The passed grid control is exported in XLS format to the chosen path; if the
                // dialog is cancelled, no file is written.
                aGridControlTelemetry.ExportToXls(saveFileDialog1.FileName);
            }
        }
        #endregion
    }


}
