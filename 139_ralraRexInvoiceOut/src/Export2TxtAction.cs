/*
 * Adds a grid action that exports each selected outgoing invoice to a text file in the directory
 * picked in SetAccessPointForm. Depending on the chosen access point mode, it then sends the file
 * on and deletes the local copy. Execute takes the mode and directory from the form and resolves
 * each row's contractor access point through GetContractorAccessPoint. INVOICE_OUT_BL.Export2Txt
 * writes the file, and Export appends the destination to a shared StringBuilder report that is
 * shown at the end. The action is enabled only while at least one selected row has state PROC.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.Client.Core.Attributes;

using System.IO;
using ralraRex.Client.Core;
using System.Windows.Forms;

using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Действие экспорта документа в текстовый формат
    /// </summary>
    [PluginComponent("A5168CF0-DA3F-4cd9-9F30-4AA47ED571C3", "FForms3_InvoiceOut.dll", "InvoiceOut", "INVOICE_OUT", "Асинхронный экспорт документа из формата БД в текстовый формат")]
    [PluginGridActionShortcut(Key.Control | Key.Shift | Key.E)]	
    public class Export2TxtAction : IPluginGridAction
    {
        // Функция отправляет созданный файл в выбранную точку доступа
        private void Export(AccessPointResult accessPointResult, string fileName, AccessPointManager contractorAccessPoint, AccessPointManager customAccessPoint, string defaultDir, StringBuilder stringBuilder)
        {
            // With no contractor access point only a note is added and the local file is kept.
            if (accessPointResult == AccessPointResult.Contractor)
            {
                if (contractorAccessPoint != null)
                {
                    // The file is read from the chosen directory by full path, and only its bare
                    // name is passed on as the remote name.
                    contractorAccessPoint.Send(Path.Combine(defaultDir, fileName), fileName);
                    stringBuilder.Append(contractorAccessPoint.AccessPoint.MNEMOCODE);
                }
                else
                {
                    stringBuilder.Append("точка доступа не задана");
                    return;
                }
            }
            // Custom sends through the manager picked in the form and then falls through to the
            // deletion below, just as Contractor does when a manager exists.
            if (accessPointResult == AccessPointResult.Custom)
            {
                customAccessPoint.Send(Path.Combine(defaultDir, fileName), fileName);
                stringBuilder.Append(customAccessPoint.AccessPoint.MNEMOCODE);
            }
            // Default mode only reports the directory and returns before the delete, so the
            // exported file stays on disk.
            if (accessPointResult == AccessPointResult.Default)
            {
                stringBuilder.Append(defaultDir);
                return;
            }
            // After sending, the local copy is removed.
            File.Delete(Path.Combine(defaultDir, fileName));
        }

        // Функция определения точки доступа контрагента
        private AccessPointManager GetContractorAccessPoint(DataRow row)
        {
            // Reads the contractor id of the row and looks up that contractor's
            // EXPORT_ACCESS_POINT value. The result is null when the query returns no row or the
            // value comes back empty.
            var contractor = Utils.GetLong(row, "ID_CONTRACTOR_TO");

            var contractorAccessPointString = string.Empty;
            // Запрос в базу, что б найти, значение ориг. какого поля смотреть
            var dataService_BL = new ralraRex.MetaData.Server.DataService_BL();
            
            var dataset = dataService_BL.Execute("Select EXPORT_ACCESS_POINT from contractor where id_contractor="+contractor);
            if (dataset.Tables[0].Rows.Count > 0)
            {
                // Only the first column of the first returned row is used.
                contractorAccessPointString = (Utils.GetString(dataset.Tables[0].Rows[0][0]));
            }

            AccessPointManager contractorAccessPoint = null;
            if (!string.IsNullOrEmpty(contractorAccessPointString))
            {
                try
                {
                    contractorAccessPoint = new AccessPointManager(contractorAccessPointString);
                }
                catch
                {
                    // The inner exception is dropped, and only the access point text reaches the
                    // message.
                    throw new Exception("Не удалось найти или загрузить точку доступа [" + contractorAccessPointString + "] для экспорта данных");
                }
            }
            return contractorAccessPoint;
        }


        #region Members of IPluginGridAction
        /// <summary>
        /// A single selected row is handled apart from several. Its access point is resolved before
        /// the dialog opens, so a failed lookup stops the action before the user picks anything.
        /// With several rows, or none, the dialog comes first and access points are resolved per
        /// row inside the loop. With no rows, only the header line is shown.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {            
            INVOICE_OUT_BL bl = new INVOICE_OUT_BL();
            using (SetAccessPointForm form = new SetAccessPointForm())
            {
                // One report buffer collects a "mnemocode - destination" line per document and is
                // shown once after all exports.
                StringBuilder stringBuilder = new StringBuilder("Выбранные документ(ы) экспортированы:\n");
                AccessPointManager contractorAccessPoint;

                if (gridController.SelectedRows().Count == 1)
                {
                    DataRow currentRow = gridController.SelectedRows()[0];
                    contractorAccessPoint = GetContractorAccessPoint(currentRow); 


                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        stringBuilder.Append("\r" + "\n");
                        stringBuilder.Append(Utils.GetString(currentRow, "MNEMOCODE"));
                        stringBuilder.Append(" - ");
                        // The file must exist in the chosen directory before Export runs, because
                        // Export sends and deletes it by that directory plus the returned name.
                        string fileName = bl.Export2Txt(gridController.RowGuid(currentRow), form.DefaultDirectory);
                        this.Export(form.AccessPointResult, fileName, contractorAccessPoint, form.AccessPointManager, form.DefaultDirectory, stringBuilder);
                        Logger.ShowInfo(stringBuilder.ToString());
                    }
                }
                else if (form.ShowDialog() == DialogResult.OK)
                {
                    foreach (DataRow row1 in gridController.SelectedRows())
                    {
                        contractorAccessPoint = GetContractorAccessPoint(row1); 

                        string fileName = bl.Export2Txt(gridController.RowGuid(row1), form.DefaultDirectory);
                        stringBuilder.Append("\r" + "\n");
                        stringBuilder.Append(Utils.GetString(row1, "MNEMOCODE"));
                        stringBuilder.Append(" - ");
                        this.Export(form.AccessPointResult, fileName, contractorAccessPoint, form.AccessPointManager, form.DefaultDirectory, stringBuilder);
                    }
                    Logger.ShowInfo(stringBuilder.ToString());
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any selected row has STATE equal to PROC. An empty selection
        /// yields false.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            foreach (DataRow dr in gridController.SelectedRows())
            {
                string state = Utils.GetString(dr, "STATE");
                if (state == "PROC")
                    return true;
            }
            return false;
        }
        #endregion
    }
    
}
